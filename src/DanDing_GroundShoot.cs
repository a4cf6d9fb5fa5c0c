/*
 * Ground shot: plays shootGun, fires one little bullet from attackTf at 0.6, and calls PlayAi at 1
 * to pick the next state.
 */
using UnityEngine;

public class DanDing_GroundShoot : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        target.ani.Play("shootGun");
        target.gameTimer.Register(0.6f, () => {
            target.CreateLittleBullet(1, target.attackTf.position);
        });

        target.gameTimer.Register(1, () => {
            target.PlayAi();
        });
    }
}
