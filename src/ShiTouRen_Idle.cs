/*
 * Short rest: the boss faces the player, plays "idle" and moves on to the Move state after 1.8 s.
 */
using UnityEngine;
using DG.Tweening;

public class ShiTouRen_Idle : StateBase<ShiTouRen>
{
    public override void Enter(ShiTouRen target)
    {
        base.Enter(target);
        target.ani.Play("idle");
        target.LookAtPlayer();
        target.gameTimer.Register(1.8f, () => { target.machine.ChangeState(ShiTouRenType.Move);});
    }
}
