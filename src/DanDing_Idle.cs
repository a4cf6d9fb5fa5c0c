/// <summary>
/// Idle state: faces the player, plays idle, and after 0.5 lets PlayAi choose the next attack.
/// </summary>
public class DanDing_Idle : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        target.LookAtPlayer();
        target.ani.Play("idle");

        target.gameTimer.Register(0.5f, () => {
            target.PlayAi();
        });
    }
}
