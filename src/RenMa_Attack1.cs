/*
 * A state that faces the player, then applies AddForce(10, 0.1f) and a hit check 0.5 s in. At 1.5
 * s it goes to Idle or, on a coin flip, repeats itself, unless the machine's Previous state is
 * already Attack1.
 */
using System;
using UnityEngine;

public class RenMa_Attack1 : StateBase<RenMa>
{
    public override void Enter(RenMa target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("attack1", 0, 0);
        target.gameTimer.Register(0.5f, () =>
        {
            target.AddForce(10, 0.1f);
            target.PlaySound("Sounds/attack1");
            target.AttackCheck(target, target.attackTf.position, new Vector2(2f, 0.5f), Defines.PlayerMask);
        });

        target.gameTimer.Register(1.5f, () =>
        {
            if (UnityEngine.Random.Range(0, 2) == 0 && !(target.machine.Previous is RenMa_Attack1))
            {
                target.machine.ChangeState(RenMaType.Attack1);
                return;
            }
            target.machine.ChangeState(RenMaType.Idle);
        });
    }
}
