/*
 * Opening idle: plays idle, then after 0.6 switches to the accelerating Move state.
 */
using UnityEngine;

public class NiutTou_Idle : StateBase<NiutTou>
{
    public override void Enter(NiutTou target)
    {
        target.ani.Play("idle");
        target.gameTimer.Register(0.6f, () =>
         {
             target.machine.ChangeState(NiuTouType.Move);
         });
    }

    public override void Execute(NiutTou target)
    {

    }

    public override void Exit(NiutTou target)
    {

    }
}
