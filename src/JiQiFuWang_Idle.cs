/*
 * Faces the player and idles. After 1.2, Random.Range(0, 2) gives even odds between the PlayAi
 * attack cycle and Move.
 */
using UnityEngine;

public class JiQiFuWang_Idle : StateBase<JiQiFuWang>
{
    public override void Enter(JiQiFuWang target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("idle");

        target.gameTimer.Register(1.2f, () =>
        {
            if (Random.Range(0, 2) == 0)
            {
                //播放技能
                target.PlayAi();
            }
            else
            {
                //移动
                target.machine.ChangeState(JiQiFuWangType.Move);
            }
        });
    }
}
