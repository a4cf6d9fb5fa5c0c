/*
 * Jump state for DanDing: plays the jump animation and sound, applies an upward impulse of 8 with
 * a 0.4 duration, and after 0.5 requests AirAttack.
 */
using UnityEngine;

public class DanDing_Jump : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        target.ani.Play("jump");
        target.PlaySound("Sounds/foom");
        target.AddForce(Vector2.up, 8, 0.4f);

        target.gameTimer.Register(0.5f, () => {
            target.machine.ChangeState(DanDingType.AirAttack);
        });
    }
}
