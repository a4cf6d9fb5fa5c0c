/*
 * Buffers a roll request for about 0.1 seconds, retrying in Enter and every Execute until the
 * timer goes negative, then switching the machine back to Null. A roll starts only from idle, move
 * or attack commands on the ground when the shared Power value covers the roll's cost.
 */
using UnityEngine;

/// <summary>
/// 翻滚
/// </summary>
public class UnDoCommandRoll : StateBase<Player>
{
    private float timer;

    private void tryRoll(Player target)
    {
        if (target.cmd is CommandIdle ||
            target.cmd is CommandMove ||
            target.cmd is CommandAttack1 ||
            target.cmd is CommandAttack2 ||
            target.cmd is CommandAttack3)
        {
            PlayerProperty pp = PlayerProperty.Instance;
            if (pp.Power.Value >= target.GetSkillPower(CommandType.Roll) && target.IsGround())
            {
                // The cost is subtracted from the PlayerProperty singleton before the command
                // changes.
                pp.Power.Value -= target.GetSkillPower(CommandType.Roll);
                //断开
                target.Break();
                //修改成翻滚指令
                target.ChangeCommand(CommandType.Roll);
            }
        }
    }

    public override void Enter(Player target)
    {
        timer = 0.1f;
        tryRoll(target);
    }

    public override void Execute(Player target)
    {
        timer -= Time.deltaTime;
        if (timer >= 0)
        {
            tryRoll(target);
        }
        else
        {
            target.machine.ChangeState(UnDoCommandType.Null);
        }
    }
}
