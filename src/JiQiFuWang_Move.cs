/*
 * Walks the boss toward or away from the player. On entry, SetMoveType picks the direction from
 * distance, schedules the follow-up state, and sets speed and animation from HP. Execute moves
 * every frame, and an advancing boss cuts straight to Attack1 once within 1 unit.
 */
using UnityEngine;

public class JiQiFuWang_Move : StateBase<JiQiFuWang>
{
    private float moveSpeed = 1f;
    private bool isMoveForward = true;  //向前移动还是向后移动
    private float dis;

    public override void Enter(JiQiFuWang target)
    {
        base.Enter(target);
        SetMoveType(target);
    }
    public override void Execute(JiQiFuWang target)
    {
        dis = target.GetDistancePlayer_X();
        //如果向前移动且距离小于1,攻击
        if (dis < 1 && isMoveForward)
        {
            // Break runs before the switch, ahead of Attack1's own Register calls. The Move call
            // below still runs in this same frame.
            target.gameTimer.Break();
            target.machine.ChangeState(JiQiFuWangType.Attack1);
        }
        if (isMoveForward)
        {
            target.Move(moveSpeed);
        }
        else
        {
            target.Move(-moveSpeed);
        }
    }
    private void SetMoveType(JiQiFuWang target)
    {

        // Within 1.5 units the boss backs away and throws after 0.5 to 1 second. Further away it
        // advances and calls PlayAi after 0.8 to 1.2.
        if (target.GetDistancePlayer_X() <= 1.5f)
        {
            //和玩家距离过近
            isMoveForward = false;
            target.gameTimer.Register(Random.Range(0.5f,1f), () =>
            {
                target.machine.ChangeState(JiQiFuWangType.Throw);
            });
        }
        else
        {
            isMoveForward = true;
            target.gameTimer.Register(Random.Range(0.8f,1.2f), () =>
            {

                target.PlayAi();
            });
        }
        // At half HP or more it walks at 2; below half it runs at 5. Backing away passes the
        // negated speed to Move.
        if (target.CurHp >= target.MaxHp * 0.5f)
        {
            moveSpeed = 2f;
            if (isMoveForward)
            {
                target.ani.Play("move_f");
            }
            else
            {
                target.ani.Play("move_b");
            }
        }
        else
        {
            moveSpeed = 5f;
            if (isMoveForward)
            {
                target.ani.Play("run_f");
            }
            else
            {
                target.ani.Play("run_b");
            }
        }

    }

}
