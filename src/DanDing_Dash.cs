/*
 * Dash state: plays a sound, applies a forward impulse of 15 lasting 0.25, and after 0.5 picks the
 * next action from remaining health.
 */
using UnityEngine;

public class DanDing_Dash : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        target.PlaySound("Sounds/foom");

        target.AddForce(15, 0.25f);

        target.gameTimer.Register(0.5f, () => {
            // At or below half health the dash chains into GroundDoubleShoot; with MaxHp 20 that
            // is CurHp 10 or less. Otherwise PlayAi picks the next state.
            if(target.CurHp<=target.MaxHp*0.5f)
            {
                target.machine.ChangeState(DanDingType.GroundDoubleShoot);
                return;
            }
            target.PlayAi();
        });
    }
}
