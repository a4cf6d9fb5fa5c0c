/// <summary>
/// Death state: plays the die animation, sets gravity scale to 15 so the body drops, and calls
/// OnDieCallBack after 1.
/// </summary>
public class DanDing_Die : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        target.ani.Play("die");
        target.body.gravityScale = 15;

        target.gameTimer.Register(1, () => {
            target.OnDieCallBack();
        });
    }
}
