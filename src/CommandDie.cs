/*
 * Death state that stops the player, plays the death animation, clears buffs, and has the player's
 * timer show the loss screen one second later.
 */
using UnityEngine;
public class CommandDie : CommandBase {
    public CommandDie(Player p) : base(p) { }
    public override void Do() {
        base.Do();
        p.StopMove();
        p.PlayAni("death");
        PlayerProperty.Instance.RemoveBuff();
        p.gameTimer.Register(1,()=>{
            Singleton<GameFacade>.Instance.UIManager.ShowUI(UIType.LossUI);
        });
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
        // While dead, gravity keeps pulling the body down at 1.5 times the scaled rate.
        p.motion.y += Physics.gravity.y * Defines.GravityScale*Time.deltaTime*1.5f;
    }
}
