/*
 * Idle pause: RenMa plays "idle", turns toward the player, and asks PlayAi for the next move after
 * 1.2 s.
 */
using UnityEngine;
using DG.Tweening;

public class RenMa_Idle : StateBase<RenMa>
{
    public override void Enter(RenMa target)
    {
        base.Enter(target);
        target.ani.Play("idle");
        target.LookAtPlayer();
        target.gameTimer.Register(1.2f, () => { target.PlayAi(); });
    }
}
