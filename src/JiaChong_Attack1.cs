/*
 * Ground slam. It idles for 0.3, then jumps instead if the player is within 5 units. Otherwise it
 * slams, checks a 3 by 2 area, plays a sound, drops stones, and then walks forward.
 */
using UnityEngine;


public class JiaChong_Attack1 : StateBase<JiaChong>
{
    public override void Enter(JiaChong target)
    {
        target.ani.Play("idle");
        target.gameTimer.Register(0.3f, () =>
        {
            if(target.GetDistancePlayer() <= 5f)
            {
                target.machine.ChangeState(JiaChongType.Jump);
                return;
            }    
            target.ani.Play("attack1");
            // These timers are registered inside the 0.3 callback, so they fire about 0.8 and 1.4
            // after entry.
            target.gameTimer.Register(0.5f, () =>
            {
                target.CheckAttack(new Vector2(3f, 2f));
                target.PlaySound("Sounds/foom");
                target.CreateShiTou();
                //砸出大石块
            });
            target.gameTimer.Register(1.1f, () =>
            {
                //改到移动状态
                target.machine.ChangeState(JiaChongType.MoveForward);
            });
        });
    }
    public override void Execute(JiaChong target)
    {
    }
    public override void Exit(JiaChong target)
    {
    }
}
