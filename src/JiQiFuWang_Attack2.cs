/*
 * Second melee: faces the player, lunges and strikes at 0.33, and at 1 picks the next state from
 * the player's distance and chance.
 */
using UnityEngine;

public class JiQiFuWang_Attack2 : StateBase<JiQiFuWang>
{
    public override void Enter(JiQiFuWang target)
    {
        base.Enter(target);

        target.LookAtPlayer();
        target.ani.Play("attack2", 0, 0);
        target.AddForce(10.5f,0.1f);
        // Thunder is added at or below 70% HP; with MaxHp 100, that is from CurHp 70 downward.
        if (target.CurHp <= target.MaxHp * 0.7f)
        {
            target.CreateThunder();
        }



        target.gameTimer.Register(0.33f, () =>
        {
            target.PlaySound("Sounds/attack1");
            target.AttackCheck(target, target.attackTf.position, new Vector2(2.5f, 2.5f), Defines.PlayerMask);
        });
        target.gameTimer.Register(1f, () =>
        {
            //如果玩家距离Boss比较近,直接切换攻击
            if (target.GetDistancePlayer_X() < 1f)
            {
                target.PlayAi();
                return;
            }
            // Random.Range(0, 5) returns 0 to 4, so 0 to 2 gives Attack3 with a 3-in-5 chance and
            // Attack4 otherwise.
            if (Random.Range(0, 5) <= 2)
            {
                target.machine.ChangeState(JiQiFuWangType.Attack3);
            }
            else
            {
                //第4个技能火球
                target.machine.ChangeState(JiQiFuWangType.Attack4);
            }
        });

    }
}
