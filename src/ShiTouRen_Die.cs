/*
 * Death state: tweens on the boss are killed, "die" plays, gravity 3 drops the body, and
 * OnDieCallBack fires after 3 s.
 */
using UnityEngine;
using DG.Tweening;

public class ShiTouRen_Die : StateBase<ShiTouRen>
{
    public override void Enter(ShiTouRen target)
    {
        base.Enter(target);
        target.transform.DOKill();
        target.ani.Play("die");
        target.body.gravityScale = 3;
        target.gameTimer.Register(3, () =>
        {
            target.OnDieCallBack();
        });
    }
}
