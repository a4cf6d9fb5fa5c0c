/*
 * Head thrust. It idles for 0.35, plays attack2, and checks a 3 by 2 area 0.35 later. One second
 * after the swing starts, it picks Idle or Jump with even odds.
 */
using UnityEngine;

/// <summary>
/// 伸头攻击
/// </summary>
public class JiaChong_Attack2 : StateBase<JiaChong>
{
    public override void Enter(JiaChong target)
    {
        target.ani.Play("idle");
        target.gameTimer.Register(0.35f, () =>
        {
            target.ani.Play("attack2");
            // Nested inside the outer callback, so the hit lands about 0.7 after entry.
            target.gameTimer.Register(0.35f, () =>
            {
                target.CheckAttack(new Vector2(3f, 2f));
            });
            target.gameTimer.Register(1f, () =>
            {
                if (Random.Range(0, 2) == 0)
                {
                    target.machine.ChangeState(JiaChongType.Idle);
                }
                else
                {
                    target.machine.ChangeState(JiaChongType.Jump);
                }
            });
        });
    }
    public override void Execute(JiaChong target)
    {
    }
    public override void Exit(JiaChong target)
    {
    }
}
