/*
 * The boss's states, chained by gameTimer callbacks registered in Enter: Idle leads to Skill6,
 * then Move, Skill7, Skill8, Skill9 and back to Idle, while Die ends in the death callback. The
 * states share the boss's Animator speed and Rigidbody2D gravity scale, so Skill9 and Die reset
 * the animator speed that Skill8 freezes.
 */
using DG.Tweening;
using UnityEngine;

public class NvWu_Die : StateBase<NvWu>
{
    public override void Enter(NvWu target)
    {
        // Resets the speed because the boss may die during Skill8's slam, while the animator is
        // frozen at speed 0.
        target.ani.speed = 1;
        target.ani.Play("die");
        target.gameTimer.Register(2f, () =>
        {
            target.OnDieCallBack();
        });
    }
}

public class NvWu_Idle : StateBase<NvWu>
{
    public override void Enter(NvWu target)
    {
        base.Enter(target);
        target.ani.Play("idle");
        target.LookAtPlayer();
        target.gameTimer.Register(1.2f, () =>
        {
            target.machine.ChangeState(NvWuType.Skill6);
        });
    }
}

public class NvWu_Move : StateBase<NvWu>
{
    private bool isMove;

    public override void Enter(NvWu target)
    {
        target.LookAtPlayer();
        target.ani.Play("move");
        // The boss walks for five seconds, pauses half a second in idle, then starts Skill7; walls
        // flip it through the boss's trigger handler.
        isMove = true;
        target.gameTimer.Register(5f, () =>
        {
            target.ani.Play("idle");
            isMove = false;
            target.gameTimer.Register(0.5f, () =>
            {
                target.machine.ChangeState(NvWuType.Skill7);
            });
        });
    }

    public override void Execute(NvWu target)
    {
        if (isMove)
        {
            target.Move();
        }
    }
}

public class NvWu_Skill6 : StateBase<NvWu>
{
    public override void Enter(NvWu target)
    {
        target.ani.Play("skill6");
        // The four orbiting bullets appear 0.48 s into the animation.
        target.gameTimer.Register(0.48f, () =>
        {
            target.PlaySound("Sounds/explodemini");
            target.CreateAroundBullet();
        });

        target.gameTimer.Register(0.813f, () =>
        {
            target.machine.ChangeState(NvWuType.Move);
        });
    }
}

public class NvWu_Skill7 : StateBase<NvWu>
{
    private bool isFly;

    public override void Enter(NvWu target)
    {
        target.ani.Play("fly");
        // Gravity is turned off so that the upward Translate in Execute lifts the boss at 3 units
        // per second for 1.2 s.
        target.body.gravityScale = 0;
        isFly = true;
        target.gameTimer.Register(1.2f, () =>
        {
            isFly = false;
            target.ani.Play("skill7");
            // Three aimed shots fire at 0.4275, 0.75 and 1.0625 s, and the fall starts at 1.125 s
            // with gravity 5.
            target.CreateBullet(0.4275f);
            target.CreateBullet(0.75f);
            target.CreateBullet(1.0625f);
            target.gameTimer.Register(1.125f, () =>
            {
                target.body.gravityScale = 5;
                target.ani.Play("skill7_down");
                target.gameTimer.Register(0.95f, () =>
                {
                    target.machine.ChangeState(NvWuType.Skill8);
                });
            });
        });

    }

    public override void Execute(NvWu target)
    {
        target.LookAtPlayer();

        if (isFly)
        {
            target.transform.Translate(Vector3.up * 3 * Time.deltaTime);
        }
    }
}

public class NvWu_Skill8 : StateBase<NvWu>
{
    private bool isFly;
    private bool isCheckGround;

    public override void Enter(NvWu target)
    {
        isFly = false;
        isCheckGround = false;
        target.ani.Play("skill6");
        target.gameTimer.Register(0.6f, () =>
        {
            // The rise is a 0.1 s burst at 150 units per second (about 15 units up), followed by a
            // one-second hover before the boss teleports above the player.
            target.ani.Play("fly", 0, 1);
            isFly = true;
            target.body.gravityScale = 0f;
            target.PlaySound("Sounds/foom");
            target.gameTimer.Register(0.1f, () =>
            {
                isFly = false;
                target.gameTimer.Register(1f, () =>
                {
                    Vector3 pos = GameFacade.Instance.PlayerManager.pCtl.transform.position;
                    pos.y = target.transform.position.y;
                    target.transform.position = pos;
                    // The animation freezes on a mid-slam frame, gravity 15 drops the boss
                    // quickly, and Execute watches for the landing.
                    target.ani.speed = 0;
                    target.ani.Play("skill6", 0, 0.7f);
                    target.body.gravityScale = 15;
                    isCheckGround = true;
                });
            });

        });
    }

    public override void Execute(NvWu target)
    {
        target.LookAtPlayer();

        if (isFly)
        {
            target.transform.Translate(Vector3.up * 150 * Time.deltaTime);
        }

        if (isCheckGround && target.IsGround())
        {
            if (GameFacade.Instance.PlayerManager.pCtl != null && GameFacade.Instance.PlayerManager.pCtl.pl.IsGround())
            {
                GameFacade.Instance.PlayerManager.pCtl.pl.Hit(target);
            }
            target.ShakeCamera();

            target.machine.ChangeState(NvWuType.Skill9);
            target.PlaySound("Sounds/explode");
        }
    }
}

public class NvWu_Skill9 : StateBase<NvWu>
{
    private bool isBack;

    public override void Enter(NvWu target)
    {
        // After a one-second pause with the animator still frozen, speed is restored and the boss
        // backs away for 0.542 s before firing three horizontal shots.
        target.gameTimer.Register(1f, () =>
        {
            target.ani.speed = 1;
            target.LookAtPlayer();
            target.ani.Play("back");
            isBack = true;
            target.gameTimer.Register(0.542f, () =>
            {
                isBack = false;
                target.ani.Play("skill8");
                target.CreateBulletHorizontal(0.4f);
                target.CreateBulletHorizontal(0.75f);
                target.CreateBulletHorizontal(1f);
                target.gameTimer.Register(1.5f, () =>
                {
                    target.machine.ChangeState(NvWuType.Idle);
                });
            });
        });
    }

    public override void Execute(NvWu target)
    {
        if (isBack)
        {
            Vector3 dir = target.IsRight() ? Vector3.right : Vector3.left;
            // -dir moves the boss opposite its facing side at twice MoveSpeed, and the position is
            // clamped to the screen.
            target.transform.Translate(Time.deltaTime * -dir * target.MoveSpeed * 2);
            target.transform.position = Common.LimitPosToScreen_X(target.transform);
        }
    }
}
