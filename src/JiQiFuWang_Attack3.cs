/*
 * Dash slash. At 0.27 it plays a sound, applies a strong forward force and turns on hit checks
 * that run in every Execute. At 0.96 it throws if the player is 2 or more units away, and
 * otherwise returns to Idle.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class JiQiFuWang_Attack3 : StateBase<JiQiFuWang>
{
    /// <summary>
    /// 检测风风斩的攻击范围
    /// </summary>
    private bool isCheckAttack = false;
    public override void Enter(JiQiFuWang target)
    {
        base.Enter(target);

        target.LookAtPlayer();
        // Reset on each entry, because the same instance is added once in JiQiFuWang.Awake and its
        // field would otherwise carry over from the last dash.
        isCheckAttack = false;
        target.ani.Play("attack3", 0, 0);


        target.gameTimer.Register(0.27f, () =>
        {
            target.PlaySound("Sounds/foom");
            isCheckAttack = true;
            target.AddForce(20.5f, 0.4f);
        });
        target.gameTimer.Register(0.96f, () =>
        {
            if(target.GetDistancePlayer_X() >= 2f)
            {
                target.machine.ChangeState(JiQiFuWangType.Throw);
            }    
            else
            {
                target.machine.ChangeState(JiQiFuWangType.Idle);
            }    
        });
    }
    public override void Execute(JiQiFuWang target)
    {
        base.Execute(target);
        //检测是否够碰到玩家
        if (isCheckAttack)
        {
            // Runs on every frame from 0.27 until the state is left, so the 2.5 by 1.5 box follows
            // attackTf through the whole dash.
            target.AttackCheck(target, target.attackTf.position, new Vector2(2.5f, 1.5f), Defines.PlayerMask);
        }
 

    }
}
