/*
 * Teleport volley. Each entry fades the boss out, moves it to a random x, fades it back in and
 * fires one straight sunBullet. It then requests this state again, repeating until the stored
 * counter runs out and Fly follows. GeDouWang.Hit ignores damage while this state is current.
 */
using DG.Tweening;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GeDouWang_Bullet_Attack_4 : StateBase<GeDouWang>
{
    /// <summary>
    /// Kept on the single state instance across entries: it goes 3 to 2, 1 and 0 on three shooting
    /// entries, and the fourth entry drops it to -1, resets it to 3 and leaves for Fly.
    /// </summary>
    int attackCount = 3;
    public override void Enter(GeDouWang target)
    {
        target.ani.Play("idle");
        attackCount -= 1;
        if(attackCount<0)
        {
            attackCount = 3;
            target.machine.ChangeState(GeDouWangType.Fly);
            return;
        }
        // DOFade tweens the sprite's alpha to 0 over 0.5; the teleport happens in its completion
        // callback, while the boss is invisible.
        target.sp.DOFade(0, 0.5f).onComplete=()=> {
            Vector3 tarPos = target.transform.position;
            // Only x changes, to a random float between -7 and 7; y keeps the current height.
            tarPos.x = Random.Range(-7f, 7f);
            target.transform.position = tarPos;
            
            target.LookAtPlayer();
            target.sp.DOFade(1, 0.25f).onComplete = () => {
                target.ani.Play("attack_bullet_4",0,0);
                // Shot 0.3 after the animation restarts, horizontal in the facing direction, with
                // damage 2 and speed 15.
                target.gameTimer.Register(0.3f,()=> {
                    BulletBase bullet= target.CreateBullet<BulletBase>("sunBullet",target.attackTf.position,"Sounds/fireball");
                    Vector3 b_dir = Vector3.zero;
                    b_dir.x = Mathf.Sign(target.transform.localScale.x);
                    b_dir.y = 0;
                    bullet.dir = b_dir;
                    bullet.Attack = 2;
                    bullet.MoveSpeed = 15;
                });
                target.gameTimer.Register(0.5f, () => {
                    target.machine.ChangeState(GeDouWangType.Bullet_Attack_4);
                });
            };
        };
    }
}
