/*
 * Fire-bullet attack. The boss faces the player, backsteps first if closer than 2 horizontally,
 * then fires two fire bullets. At 1.3 it either, with even odds, does a flying dash with a hit
 * window before Fly, or goes straight to Fly. Execute checks the dash box while the timer
 * callbacks hold isCheckAttack on.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GeDouWang_Bullet_Attack_1 : StateBase<GeDouWang>
{
    bool isCheckAttack;
    public override void Enter(GeDouWang target)
    {
        base.Enter(target);

        isCheckAttack = false;

        target.LookAtPlayer();

        if (target.GetDistancePlayer_X() < 2)
        {
            target.ani.Play("miss");
            // The negative force pushes away from the player the boss has just turned to face, for
            // 0.4, and the skill waits until the backstep ends.
            target.AddForce(-10, 0.4f);
            target.gameTimer.Register(0.4f, () => {
                PlaySkill(target);
            });
        }
        else
        {
            PlaySkill(target);
        }
    }

    private void CreateFireBullet<T>(GeDouWang target,int dirY) where T:BulletBase
    {

        T bullet= target.CreateBullet<T>("sunBullet", target.attackTf.position,"Sounds/fireball");
        Vector3 b_dir = Vector3.zero;
        // The horizontal part follows facing; dirY 1 makes a diagonal (1 or -1, 1) shot and 0 a
        // straight one. The vector is not normalized.
        b_dir.x = Mathf.Sign(target.transform.localScale.x);
        b_dir.y = dirY;
        bullet.dir = b_dir;
        bullet.Attack = 2;
        // The int overload of Random.Range excludes the max, so speed is a whole number from 10 to
        // 14.
        bullet.MoveSpeed = Random.Range(10, 15);
    }

    public void PlaySkill(GeDouWang target)
    {
        target.ani.Play("attack_bullet_1");
        target.gameTimer.Register(0.5f, () => {

            // One TanLiFireBullet on the diagonal and one plain BulletBase straight ahead, both
            // built from the sunBullet model.
            CreateFireBullet<TanLiFireBullet>(target,1);
            CreateFireBullet<BulletBase>(target,0);
        });
        target.gameTimer.Register(1.3f, () => {
            // Random.Range(0, 2) returns 0 or 1, so the flying dash happens half the time.
            if (Random.Range(0, 2) == 0)
            {
                target.LookAtPlayer();
                target.ani.Play("fly");
                target.gameTimer.Register(0.5f, () => {
                    target.ani.Play("attack_fly_1");
                    // The hit window opens with the dash impulse of 15 and closes 0.5 later; Fly
                    // follows at 0.8.
                    isCheckAttack = true;
                    target.AddForce(15, 0.5f);
                    target.gameTimer.Register(0.5f, () => {
                        isCheckAttack = false;
                    });
                    target.gameTimer.Register(0.8f, () => {
                        target.machine.ChangeState(GeDouWangType.Fly);
                    });
                });
            }
            else
            {
                target.machine.ChangeState(GeDouWangType.Fly);
            }
        });
    }

    public override void Execute(GeDouWang target)
    {
        base.Execute(target);
        // Checks every frame while the window is open, so the player can be hit anywhere along the
        // dash.
        if(isCheckAttack)
        target.AttackCheck(target,target.attack3Tf.position,new UnityEngine.Vector2(0.7f,0.7f),Defines.PlayerMask);
    }
}
