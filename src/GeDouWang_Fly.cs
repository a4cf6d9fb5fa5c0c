/*
 * Flying move for GeDouWang. After a 0.35 timer delay it plays fly and uses DOTween to move the
 * boss 3 units straight up over 1.2 seconds. When the tween completes, the boss faces the player.
 * If the horizontal gap is 2 or less, it either pushes forward right away or waits 1.2 and pushes
 * backward, then reaches Bullet_Attack_3 0.3 after the push. If the gap is larger, it goes to
 * Bullet_Attack_3 at once.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class GeDouWang_Fly : StateBase<GeDouWang>
{
    public override void Enter(GeDouWang target)
    {
        target.gameTimer.Register(0.35f, () => 
        {
            target.ani.Play("fly");
            var v3 = target.transform.position + Vector3.up * 3;
            // Integer Random.Range excludes its upper bound, so the push strength is 5 to 9. The
            // forward case uses that value as is and the backward case negates it.
            var ranNum = Random.Range(5, 10); 
            target.transform.DOMove(v3, 1.2f).onComplete = () => 
            {
                target.LookAtPlayer();
                if (target.GetDistancePlayer_X() <= 2)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        target.ani.Play("fly_f");
                        target.AddForce(ranNum, 0.3f);
                        target.gameTimer.Register(0.3f, () => 
                        {
                            target.machine.ChangeState(GeDouWangType.Bullet_Attack_3);
                        });
                    }
                    else
                    {
                        target.gameTimer.Register(1.2f, () => 
                        {
                            target.ani.Play("fly_b");
                            target.AddForce(-ranNum, 0.3f);
                            target.gameTimer.Register(0.3f, () => 
                            {
                                target.machine.ChangeState(GeDouWangType.Bullet_Attack_3);
                            });
                        });
                    }
                }
                else
                {
                    target.machine.ChangeState(GeDouWangType.Bullet_Attack_3);
                }

            };
        });
    }
}
