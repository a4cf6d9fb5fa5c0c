/*
 * Three-hit combo, reached from Throw. Hits land at 0.312 and 0.72 with a 2.5 by 2.5 box, and at
 * 1.365 with a narrower 2 by 2.5 box plus a wind projectile. Idle follows at 2.
 */
using UnityEngine;

/// <summary>
/// 连招
/// </summary>
public class JiQiFuWang_ComBo : StateBase<JiQiFuWang>
{
    public override void Enter(JiQiFuWang target)
    {
        base.Enter(target);

        target.LookAtPlayer();
        target.ani.Play("combo", 0, 0);
        target.AddForce(10f, 0.08f);
        target.gameTimer.Register(0.312f, () =>
        {
            target.PlaySound("Sounds/attack1");
            target.AttackCheck(target, target.attackTf.position, new Vector2(2.5f, 2.5f), Defines.PlayerMask);
        });
        target.gameTimer.Register(0.72f, () =>
        {
            target.PlaySound("Sounds/attack1");
            target.AttackCheck(target, target.attackTf.position, new Vector2(2.5f, 2.5f), Defines.PlayerMask);
        });
        target.gameTimer.Register(1.365f, () =>
        {
            target.CreateWind();
            target.PlaySound("Sounds/attack1");
            target.AttackCheck(target, target.attackTf.position, new Vector2(2f, 2.5f), Defines.PlayerMask);
        });

        target.gameTimer.Register(2f, () =>
        {
            target.machine.ChangeState(JiQiFuWangType.Idle);
        });
    }
}
