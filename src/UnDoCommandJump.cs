/*
 * Buffers a jump request for about 0.1 seconds: Enter tries once, then Execute retries every frame
 * until the timer runs out and the machine returns to the Null state. A try succeeds from idle,
 * move or attack commands on the ground, or from a wall slide or a fall that follows one.
 */
using UnityEngine;

/// <summary>
/// 跳跃
/// </summary>
public class UnDoCommandJump : StateBase<Player>
{
    private float timer;

    public override void Enter(Player target)
    {
        timer = 0.1f;
        tryJump(target);
    }

    public override void Execute(Player target)
    {
        // At about 0.0167 seconds per frame, the 0.1 second window lasts roughly six frames.
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            target.machine.ChangeState(UnDoCommandType.Null);
            return;
        }

        tryJump(target);
    }

    private void tryJump(Player target)
    {
        if (target.cmd is CommandIdle ||
            target.cmd is CommandMove ||
            target.cmd is CommandAttack1 ||
            target.cmd is CommandAttack2 ||
            target.cmd is CommandAttack3)
        {
            if (target.IsGround())
            {
                //断开
                target.Break();
                target.ctl.CreateEffect(target.ctl.checkGroundTf.position, "jump");
                target.DoJump();
                //修改成跳跃指令
                target.ChangeCommand(CommandType.Jump);
            }
        }
        else if (target.cmd is CommandWallSlide ||
            (target.cmd is CommandFall && target.preCmd is CommandWallSlide))
        {
            //断开
            target.Break();
            // Wall jumps skip the ground check and the jump effect.
            target.DoJump();
            //修改成跳跃指令
            target.ChangeCommand(CommandType.Jump);
        }
    }
}
