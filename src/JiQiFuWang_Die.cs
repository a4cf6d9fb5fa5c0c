/*
 * Boss death: plays die, sets gravity scale 3 so the body drops, kills tweens such as Attack4's
 * jump, then calls OnDieCallBack after 2.
 */
using UnityEngine;
using DG.Tweening;

public class JiQiFuWang_Die : StateBase<JiQiFuWang>
{
    public override void Enter(JiQiFuWang target)
    {
        target.ani.Play("die");
        target.body.gravityScale = 3f;
        target.transform.DOKill();
        target.gameTimer.Register(2f, () =>
        {
            target.OnDieCallBack();
        });
    }
}
