/*
 * Attack state: plays attack, and at 0.55 plays a sound and checks a 1 by 1 area. At 0.833 it
 * returns to Idle or Idle2 with even odds.
 */
using UnityEngine;

public class NiuTou_Attack : StateBase<NiutTou>
{
    public override void Enter(NiutTou target)
    {
        target.ani.Play("attack");
        target.gameTimer.Register(0.833f, () =>
        {
            if (Random.Range(0, 2) == 0)
            {
                target.machine.ChangeState(NiuTouType.Idle);
            }
            else
            {
                target.machine.ChangeState(NiuTouType.Idle2);
            }
        });
        target.gameTimer.Register(0.55f, () =>
        {
            target.PlaySound("Sounds/attack1");
            target.CheckAttack(Vector2.one);
        });

    }

    public override void Execute(NiutTou target)
    {

    }

    public override void Exit(NiutTou target)
    {

    }
}
