/*
 * Death state that plays the die animation, fades the sprite out over 1.5 s and calls
 * OnDieCallBack 2 s after entry.
 */
using UnityEngine;
using DG.Tweening;

public class WuYaoWang_Die : StateBase<WuYaoWang>
{
    public override void Enter(WuYaoWang target)
    {
        target.ani.Play("die");
        target.sp.DOFade(0, 1.5f);
        target.gameTimer.Register(2f, () => {
            target.OnDieCallBack();
        });
    }
}
