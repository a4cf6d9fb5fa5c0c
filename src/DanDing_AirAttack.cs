/*
 * Air attack state. On Enter the boss faces the player, then lunges and fires through three phases
 * chained by nested timer callbacks. Each phase registers the next one only when its own callback
 * runs. Each phase plays an animation and a sound and spawns one sword bullet, and the first and
 * third phases also push the boss toward the player.
 */
using UnityEngine;
using DG.Tweening;

public class DanDing_AirAttack : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.PlaySound("Sounds/foom", false);
        target.ani.Play("airattack1");
        target.AddForce(target.GetPlayerDir(), 10, 0.3f);
        target.gameTimer.Register(0.1f, () =>
        {
            target.CreateSwordBullet();
        });
        target.gameTimer.Register(0.6f, delegate
        {
            target.LookAtPlayer();
            target.ani.Play("airattack2");
            target.PlaySound("Sounds/foom", false);
            target.CreateSwordBullet();
            target.gameTimer.Register(0.6f, delegate
            {
                target.LookAtPlayer();
                target.AddForce(target.GetPlayerDir(), 10, 0.3f);
                target.ani.Play("airattack3");
                target.PlaySound("Sounds/foom", false);
                target.gameTimer.Register(0.09f, () =>
                {
                    target.CreateSwordBullet();
                });
                target.gameTimer.Register(0.8f, () =>
                {
                    // At or below 30% health, for example 30 of 100, a coin flip picks Fall.
                    // Otherwise the boss repeats AirAttack, unless the previous state was already
                    // AirAttack, in which case it falls. Above 30% health it always falls.
                    if (target.CurHp <= target.MaxHp * 0.3f)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            target.machine.ChangeState(DanDingType.Fall);
                        }
                        else if (target.machine.Previous is DanDing_AirAttack)
                        {
                            target.machine.ChangeState(DanDingType.Fall);
                        }
                        else
                        {
                            target.machine.ChangeState(DanDingType.AirAttack);
                        }
                    }
                    else
                    {
                        target.machine.ChangeState(DanDingType.Fall);
                    }
                });
            });
        });
    }
}
