/*
 * Boss death: kills DOTween tweens on the transform so a running dive tween stops moving the body,
 * plays die, drops with gravity scale 15, and after 1 spawns the reward chest through
 * OnDieCallBack.
 */
using DG.Tweening;

public class GeDouWang_Die : StateBase<GeDouWang>
{
    public override void Enter(GeDouWang target)
    {

        //清除DoTween动画
        target.transform.DOKill();
        target.ani.Play("die");
        target.body.gravityScale = 15;
        target.gameTimer.Register(1, () => {
            target.OnDieCallBack();
        });
    }
}
