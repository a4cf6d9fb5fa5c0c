/*
 * Air shooting state: DanDing leaps up and away from the player, fires three little bullets from
 * attackTf at 0.08, 0.4 and 0.8, and at 1 switches to Fall.
 */
using UnityEngine;

public class DanDing_AirShoot : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        target.LookAtPlayer();

        Vector3 dir = target.GetPlayerDir();
        dir.y = 1;
        // x takes the opposite sign of the player direction, so the leap goes away from the
        // player: a player to the right gives dir.x 0.7, x becomes -1, and the impulse is (-1, 1)
        // times 5.
        dir.x = -Mathf.Sign(dir.x);
        target.AddForce(dir, 5, 0.5f);

        target.ani.Play("airShootGun");

        target.gameTimer.Register(0.08f,()=> {
            target.CreateLittleBullet(1, target.attackTf.position);
        });
        target.gameTimer.Register(0.4f, () => {
            target.CreateLittleBullet(1, target.attackTf.position);
        });
        target.gameTimer.Register(0.8f, () => {
            target.CreateLittleBullet(1, target.attackTf.position);
        });
        target.gameTimer.Register(1, () => {
            target.machine.ChangeState(DanDingType.Fall);
        });
    }
}
