/*
 * Hit-reaction state that shows a shader outline of width 2, slides the player along hitDir at
 * MoveSpeed under 1.5x gravity, then clears the outline and returns to Idle after 0.273 seconds.
 */
using UnityEngine;
public class CommandHit : CommandBase {
    public CommandHit(Player p) : base(p) { }
    public override void Do() {
        base.Do();
        p.PlayAni("hit");
        p.ctl.sp.material.SetFloat("_lineWidth",2);
        p.gameTimer.Register(0.273f,()=>{
            p.ctl.sp.material.SetFloat("_lineWidth",0);
            p.ChangeCommand(CommandType.Idle);
        });
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
        p.motion.x = p.hitDir.x * p.MoveSpeed;
        p.motion.y += Physics.gravity.y * Defines.GravityScale*Time.deltaTime*1.5f;
        // Depth movement is cancelled during the knockback.
        p.motion.z = 0;
        p.ctl.transform.position=Common.LimitPosToScreen_X(p.ctl.transform);
    }
}
