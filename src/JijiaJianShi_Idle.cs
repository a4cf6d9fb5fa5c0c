/*
 * Resting state: zeroes the body's velocity, plays idle, then calls DoAi after 1.5.
 */
using UnityEngine;

public class JijiaJianShi_Idle : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.body.velocity = Vector2.zero;
        target.ani.Play("idle");
        target.gameTimer.Register(1.5f, () => 
        {
            target.DoAi();
        });
    }
}
