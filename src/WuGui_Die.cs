/*
 * Death state: plays "Die" and calls OnDieCallBack after 3 s.
 */
using UnityEngine;
using DG.Tweening;

public class WuGui_Die : StateBase<WuGui>
{
    public override void Enter(WuGui target)
    {
        base.Enter(target);
        target.ani.Play("Die");
        target.gameTimer.Register(3, () => { target.OnDieCallBack(); });
    }
}
