/*
 * Two-way ground shot: fires a little bullet with -1 from attack4 at 0.2 and one with 1 from
 * attack3 at 0.4, then hands control to PlayAi at 0.8.
 */
using UnityEngine;

public class DanDing_GroundDoubleShoot : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        target.ani.Play("twowayShootGun");
        target.gameTimer.Register(0.2f, () => {
            target.CreateLittleBullet(-1, target.attack4.position);
        });
        target.gameTimer.Register(0.4f, () => {
            target.CreateLittleBullet(1, target.attack3.position);
        });
        target.gameTimer.Register(0.8f, () => {
            target.PlayAi();
        });
    }
}
