/*
 * Aimed fire shot: the boss captures its direction to the player on entry, fires one
 * TanLiFireBullet from attack4Tf at 0.8, and at 1 either repeats this state or dives.
 */
using System;
using UnityEngine;

public class GeDouWang_Bullet_Attack_3 : StateBase<GeDouWang>
{
    public override void Enter(GeDouWang target)
    {
        base.Enter(target);

        target.LookAtPlayer();

        target.ani.Play("attack_bullet_3",0,0);

        // Captured at entry, so the shot keeps the aim from 0.8 earlier.
        Vector3 b_dir = target.GetPlayerDir();

        target.gameTimer.Register(0.8f, () => {
            TanLiFireBullet bullet=target.CreateBullet<TanLiFireBullet>("sunBullet", target.attack4Tf.position, "Sounds/fireball");

            // Only x is replaced by the facing sign and y keeps the entry aim, so (0.6, -0.8)
            // while facing right becomes (1, -0.8).
            b_dir.x = Mathf.Sign(target.transform.localScale.x);

            bullet.dir = b_dir;
            bullet.Attack = 2;
            bullet.MoveSpeed = 12;
        });

        target.gameTimer.Register(1f, () => {
            // Random.Range(0, 4) yields 0 to 3, so one time in four the shot repeats; otherwise
            // Attack_Down follows.
            if (UnityEngine.Random.Range(0, 4) == 0)
            {
                target.machine.ChangeState(GeDouWangType.Bullet_Attack_3);
            }
            else
            {
                target.machine.ChangeState(GeDouWangType.Attack_Down);
            }
        });
    }
}
