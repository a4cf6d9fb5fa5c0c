/*
 * Player actions as command objects: Do runs once when a command starts, usually stopping
 * movement, facing the input direction and registering delayed callbacks on the player's game
 * timer, and OnUpdate adjusts the player's motion each frame. Attack commands open a combo window
 * through isCombo, trigger a skill hit check and return to Idle; Dash hands over to Fall.
 */
using DG.Tweening;
using UnityEngine;

public class CommandAttack1:CommandBase
{
    public CommandAttack1(Player p) : base(p)
    {
    }

    public override void Do()
    {
        p.StopMove();
        // Flips only when facing opposes Move_H; a zero input keeps the current facing.
        if (!p.IsRight()&&p.Move_H>0)
        {
            p.Flip();
        }else if (p.IsRight() && p.Move_H < 0)
        {
            p.Flip();
        }
        p.ctl.ani.Play("attack1");
        p.isCombo = false;
        // By delay, the hit check and bullet event come at 0.114 s, the combo window opens at 0.15
        // s and Idle follows at 0.286 s.
        p.gameTimer.Register(0.15f, () =>
        {
            p.isCombo = true;
        });
        p.gameTimer.Register(0.286f, () => {
            p.ChangeCommand(CommandType.Idle);
        });
        p.gameTimer.Register(0.114f, () => {
            p.ctl.CheckSkillAttack(CommandType.Attack1);
            EventManager.Instance.PostEvent(Defines.OnBulletEvent, null);
        });  
    }

    public override void OnUpdate()
    {
        // Grounded attacks creep forward at a tenth of MoveSpeed; in the air, gravity applies at
        // 70 percent and forward speed rises to half MoveSpeed.
        p.motion.x = (p.IsRight() ? 1 : -1) * p.MoveSpeed * 0.1f;
        if (!p.IsGround())
        {
            p.motion.y += Physics.gravity.y * Defines.GravityScale * Time.deltaTime * 0.7f;
            p.motion.x = (p.IsRight() ? 1 : -1) * p.MoveSpeed * 0.5f;
        }
        p.ctl.transform.position = Common.LimitPosToScreen_X(p.ctl.transform);
    }
}

public class CommandAttack2:CommandBase
{
    public CommandAttack2(Player p) : base(p)
    {
    }

    public override void Do()
    {
        p.StopMove();
        if (!p.IsRight() && p.Move_H > 0)
        {
            p.Flip();
        }
        else if (p.IsRight() && p.Move_H < 0)
        {
            p.Flip();
        }
        p.isCombo = false;
        p.ctl.ani.Play("attack2",0,0);
        p.gameTimer.Register(0.3f, () =>
        {
            p.isCombo = true;
        });
        p.gameTimer.Register(0.5f, () =>
        {
            p.ChangeCommand(CommandType.Idle);
        });
        p.gameTimer.Register(0.17f, () => {
            p.ctl.CheckSkillAttack(CommandType.Attack2);
        });
    }

    public override void OnUpdate()
    {
        p.motion.x = (p.IsRight() ? 1 : -1) * p.MoveSpeed * 0.1f;
        if (!p.IsGround())
        {
            p.motion.y += Physics.gravity.y * Defines.GravityScale * Time.deltaTime * 0.7f;
        }
        p.ctl.transform.position = Common.LimitPosToScreen_X(p.ctl.transform);
    }
}

public class CommandAttack3:CommandBase
{
    public CommandAttack3(Player p) : base(p)
    {
    }

    public override void Do()
    {
        p.StopMove();
        if (!p.IsRight() && p.Move_H > 0)
        {
            p.Flip();
        }
        else if (p.IsRight() && p.Move_H < 0)
        {
            p.Flip();
        }
        // The third hit replays the attack2 animation from frame zero and never touches isCombo.
        p.ctl.ani.Play("attack2",0,0);
        p.gameTimer.Register(0.5f, () =>
        {
            p.ChangeCommand(CommandType.Idle);
        });
        p.gameTimer.Register(0.17f, () => {
            p.ctl.CheckSkillAttack(CommandType.Attack3);
        });
    }

    /// <summary>
    /// Motion is not updated during this command.
    /// </summary>
    public override void OnUpdate()
    {
        
    }
}

/// <summary>
/// Base command holding the player it drives; all three hooks do nothing by default.
/// </summary>
public class CommandBase
{
    public Player p;
    public CommandBase(Player p)
    {
        this.p = p;
    }

    public virtual void Do()
    {

    }

    public virtual void OnUpdate()
    {

    }

    public virtual void Break()
    {

    }
}

public class CommandDash:CommandBase
{
    private float dashTime;
    public CommandDash(Player p) : base(p)
    {
    }

    public override void Do()
    {
        if (!p.IsRight() && p.Move_H > 0)
        {
            p.Flip();
        }
        else if (p.IsRight() && p.Move_H < 0)
        {
            p.Flip();
        }
        dashTime = 0.1f;
        p.StopMove();
        p.ctl.PlaySound("Sounds/dash", false);
        p.ctl.ani.Play("dash",0,0);
    }

    public override void OnUpdate()
    {
        dashTime -= Time.deltaTime;
        // Mathf.Sign of ±1 is just ±1, and the cosine of dashTime stays between about 0.995 and 1
        // during the 0.1 s dash, so the speed is nearly a constant 25.
        p.motion.x = Mathf.Sign(p.IsRight() ? 1 : -1) * 25 * Mathf.Cos(dashTime);
        if (dashTime<=0)
        {
            p.ChangeCommand(CommandType.Fall);
        }
        p.ctl.transform.position = Common.LimitPosToScreen_X(p.ctl.transform);
    }
}
