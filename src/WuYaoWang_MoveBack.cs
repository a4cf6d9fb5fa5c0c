/*
 * Retreat state that faces the player, fades out over 1 s while calling Move(-2f) every frame, and
 * enters Attack after 1.2 s. Hit ignores damage while move_b plays.
 */
using UnityEngine;
using DG.Tweening;

public class WuYaoWang_MoveBack : StateBase<WuYaoWang>
{
    public override void Enter(WuYaoWang target)
    {
        target.LookAtPlayer();
        target.sp.DOFade(0, 1f);
        target.ani.Play("move_b");
        target.PlaySound("Sounds/foom", false);

        target.gameTimer.Register(1.2f, () => {
            target.machine.ChangeState(WuYaoWangType.Attack);
        });
    }

    public override void Execute(WuYaoWang target)
    {
        target.Move(-2f);
    }
}
