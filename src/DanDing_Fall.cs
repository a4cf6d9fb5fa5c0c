/// <summary>
/// Falling state: raises gravity scale to 15 while airborne, switches to Idle on the first frame
/// IsGround is true, and resets gravity scale to 0 on exit.
/// </summary>
public class DanDing_Fall : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        target.ani.Play("fall");
        target.body.gravityScale = 15;
    }

    public override void Execute(DanDing target)
    {
        if(target.IsGround())
        {
            target.machine.ChangeState(DanDingType.Idle);
        }
    }

    public override void Exit(DanDing target)
    {
        target.body.gravityScale = 0;
    }
}
