/*
 * Approach state. The direction to the player is taken once on entry and the boss keeps moving
 * along it every frame, so it does not track a moving player. Attack1 starts 1 s later.
 */
using UnityEngine;
using DG.Tweening;

public class ShiTouRen_Move : StateBase<ShiTouRen>
{
    private Vector3 moveDir;

    public override void Enter(ShiTouRen target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("move");
        moveDir = target.GetPlayerDir();
        target.gameTimer.Register(1, () => 
        {
            target.machine.ChangeState(ShiTouRenType.Attack1);
        });
    }

    public override void Execute(ShiTouRen target)
    {
        base.Execute(target);
        target.Move(moveDir);
    }
}
