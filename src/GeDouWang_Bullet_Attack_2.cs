/*
 * Thunder bird attack. The boss faces the player and backsteps with an impulse of -10 for 0.4. At
 * 0.6 it plays attack_bullet_2, and 0.25 later fires one horizontal ThunderBird_Bullet from
 * attack2Tf with damage 2 and speed 10. It switches to Fly 1.25 after the animation starts.
 */
using UnityEngine;

public class GeDouWang_Bullet_Attack_2 : StateBase<GeDouWang>
{
    public override void Enter(GeDouWang target)
    {
        base.Enter(target);

        target.LookAtPlayer();
        target.ani.Play("miss");
        target.AddForce(-10, 0.4f);

        target.gameTimer.Register(0.6f, () => {

            target.ani.Play("attack_bullet_2");
            target.gameTimer.Register(0.25f, () => {
                ThunderBird_Bullet bullet= target.CreateBullet<ThunderBird_Bullet>("thunderBird", target.attack2Tf.position, "Sounds/hitlightning");
                Vector3 b_dir = Vector3.zero;
                b_dir.x = Mathf.Sign(target.transform.localScale.x);
                b_dir.y = 0;
                bullet.dir = b_dir;
                bullet.Attack = 2;
                bullet.MoveSpeed = 10;
            });
            target.gameTimer.Register(1.25f, () => {
                target.machine.ChangeState(GeDouWangType.Fly);
            });
        });
    }
}
