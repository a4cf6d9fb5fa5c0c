/*
 * Approach state. Each frame it faces the player and calls Move. Within 0.8 horizontally it
 * switches to Attack_1. Otherwise, once 0.8 seconds have elapsed, it picks Attack_2 or Attack_Up
 * with equal odds.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GongFuMao_Move : StateBase<GongFuMao>
{
    /// <summary>
    /// Enter overwrites this 1.2 with 0.8, so the initializer never takes effect.
    /// </summary>
    float timer = 1.2f;
    public override void Enter(GongFuMao target)
    {
        base.Enter(target);
        target.ani.Play("move");
        timer = 0.8f;
    }

    public override void Execute(GongFuMao target)
    {
        base.Execute(target);
        target.LookAtPlayer();
        target.Move();
        timer -= Time.deltaTime;
        if (target.GetDistancePlayer_X() <= 0.8f)
        {
            target.machine.ChangeState(GongFuMaoType.Attack_1);
        }
        else
        {
            if (timer <= 0)
            {
                if (Random.Range(0, 2) == 0)
                {
                    target.machine.ChangeState(GongFuMaoType.Attack_2);
                }
                else
                {
                    target.machine.ChangeState(GongFuMaoType.Attack_Up);
                }
            }
        }
    }

}
