/*
 * Resting state for GongFuMao: plays idle, then calls PlayAi after 0.8.
 */
using UnityEngine;

public class GongFuMao_Idle : StateBase<GongFuMao>
{
    public override void Enter(GongFuMao target)
    {
        base.Enter(target);
        target.ani.Play("idle");

        target.gameTimer.Register(0.8f, () => 
        {
            target.PlayAi();
        });
    }
}
