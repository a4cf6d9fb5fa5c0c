/*
 * Charges at a fixed speed of 7, turning to face the player every frame, until within 1.5 units on
 * x, then attacks.
 */
using UnityEngine;

public class NiuTou_MoveToPlayer : StateBase<NiutTou>
{
    public override void Enter(NiutTou target)
    {
        target.ani.Play("move");
        target.MoveSpeed = 7f;
    }

    public override void Execute(NiutTou target)
    {
        target.LookAtPlayer();
        target.Move();
        if (target.GetDistancePlayer_X() <= 1.5f)
        {
            target.machine.ChangeState(NiuTouType.Attack);
        }
    }

    public override void Exit(NiutTou target)
    {

    }
}
