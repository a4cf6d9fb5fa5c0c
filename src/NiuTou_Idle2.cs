/*
 * Alternate rest: plays idle2 and zeroes the body velocity to stop leftover motion. After 1.833 it
 * charges with MoveToPlayer.
 */
using UnityEngine;

public class NiuTou_Idle2 : StateBase<NiutTou>
{
    public override void Enter(NiutTou target)
    {
        target.ani.Play("idle2");
        target.body.velocity = Vector3.zero;
        target.gameTimer.Register(1.833f, () =>
        {
            target.machine.ChangeState(NiuTouType.MoveToPlayer);
        });
    }

    public override void Execute(NiutTou target)
    {

    }

    public override void Exit(NiutTou target)
    {

    }
}
