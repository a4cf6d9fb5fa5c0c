/*
 * Death state: gravity 3 lets the body drop, tweens on the transform are killed, "die" plays, and
 * OnDieCallBack fires after 3 s.
 */
using UnityEngine;
using DG.Tweening;

public class RenMa_Die : StateBase<RenMa>
{
    public override void Enter(RenMa target)
    {
        base.Enter(target);
        target.body.gravityScale = 3;
        target.transform.DOKill();
        target.ani.Play("die");
        target.gameTimer.Register(3, () =>
        {
            target.OnDieCallBack();
        });
    }
}
