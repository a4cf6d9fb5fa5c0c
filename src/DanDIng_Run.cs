/*
 * Run state: DanDing chases the player at speed 5 and moves on to Dash either when the 0.5 timer
 * fires or as soon as the horizontal gap drops to 1 or less.
 */
using UnityEngine;

public class DanDing_Run : StateBase<DanDing>
{
    private float lookTime;
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        target.ani.Play("run");
        target.gameTimer.Register(0.5f, () => {
            target.machine.ChangeState(DanDingType.Dash);
        });
    }

    public override void Execute(DanDing target)
    {
        base.Execute(target);
        lookTime -= Time.deltaTime;
        // lookTime is never reset in Enter, so it carries over between runs; it starts at 0, so
        // the first Execute turns toward the player at once, then every 0.5.
        if(lookTime<=0)
        {
            lookTime = 0.5f;
            target.LookAtPlayer();
        }
        target.Move(5);
        if(target.GetDistancePlayer_X()<=1)
        {
            target.gameTimer.Break();
            target.machine.ChangeState(DanDingType.Dash);
        }
    }
}
