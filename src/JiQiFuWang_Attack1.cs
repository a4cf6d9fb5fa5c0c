/*
 * Opening melee: faces the player and lunges, checks a 2.5 by 2.5 box at attackTf at 0.3, then
 * chains into Attack2 at 1.2.
 */
using UnityEngine;

public class JiQiFuWang_Attack1 : StateBase<JiQiFuWang>
{
    public override void Enter(JiQiFuWang target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        // From 3 or more units away, Random.Range(0, 10) < 6 gives a 6-in-10 chance of switching
        // to the jumping Attack4. The return skips the lunge and timers.
        if (target.GetDistancePlayer_X() >= 3f && Random.Range(0, 10) < 6)
        {
            target.machine.ChangeState(JiQiFuWangType.Attack4);
            return;
        }
        target.ani.Play("attack1", 0, 0);
        target.AddForce(10f, 0.08f);
        target.gameTimer.Register(0.3f, () =>
        {
            target.PlaySound("Sounds/attack1");
            target.AttackCheck(target, target.attackTf.position, new Vector2(2.5f, 2.5f), Defines.PlayerMask);
        });
        target.gameTimer.Register(1.2f, () =>
        {
            target.machine.ChangeState(JiQiFuWangType.Attack2);
        });
    }
}
