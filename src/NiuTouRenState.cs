/*
 * The boss's states, each driven by gameTimer callbacks registered in Enter that play sounds, run
 * hit checks and chain to the next state. The usual loop runs Drop to Idle to Move, and Move then
 * hands off to Attack1, PlayAi or Attack3. Attack3 and SuperAttack both end in Attack1, while
 * Attack1 and Attack2 return to Idle. Die sets the trap platforms moving and later runs the death
 * callback.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class NiuTouRen_Attack1 : StateBase<NiuTouRen>
{
    public override void Enter(NiuTouRen target)
    {
        base.Enter(target);
        target.ani.Play("attack1");
        target.gameTimer.Register(0.25f, () =>
        {
            target.PlaySound("Sounds/qubodup-megaswosh2");
            target.CheckAttack(new Vector2(2.4f, 1));

            // If a ground-layer collider lies within a 2 by 2 box at the attack point, the code
            // fetches its BigBoxBullet and launches it horizontally toward the facing side with
            // force 200.
            Collider2D hit = Physics2D.OverlapBox(target.attackTf.position, Vector2.one * 2, 0, Defines.GroundMask);
            if (hit != null)
            {
                Vector3 dir = Vector3.zero;
                dir.x = Mathf.Sign(target.transform.localScale.x);
                dir.y = 0;
                Common.TryGetComponent<BigBoxBullet>(hit.transform).AddForce(dir, 200f);
            }
        });

        target.gameTimer.Register(0.686f, () =>
        {
            target.machine.ChangeState(NiuTouRenType.Idle);
        });
    }
}

public class NiuTouRen_Attack2 : StateBase<NiuTouRen>
{
    /// <summary>
    /// True from 0.18 s to 0.5 s, the window in which Execute shoves the player.
    /// </summary>
    private bool isHit;

    public override void Enter(NiuTouRen target)
    {
        base.Enter(target);
        target.ani.Play("attack2");
        isHit = false;
        target.gameTimer.Register(0.686f, () =>
        {
            target.machine.ChangeState(NiuTouRenType.Idle);
        });
        target.gameTimer.Register(0.18f, () =>
        {
            isHit = true;
            target.PlaySound("Sounds/qubodup-megaswosh2");
        });

        target.gameTimer.Register(0.3f, () =>
        {
            target.CheckAttack(new Vector2(2.4f, 1));
        });

        target.gameTimer.Register(0.5f, () =>
        {
            isHit = false;
        });
    }

    public override void Execute(NiuTouRen target)
    {
        base.Execute(target);
        if (isHit)
        {
            if (GameFacade.Instance.PlayerManager.pCtl != null)
            {
                // dir points from the player toward the boss, reduced to its horizontal sign, so
                // translating by -dir pushes the player away at 15.5 units per second, and the
                // result is clamped to the screen width.
                Vector3 dir = (target.transform.position - GameFacade.Instance.PlayerManager.pCtl.transform.position).normalized;
                dir.x = Mathf.Sign(dir.x);
                dir.y = 0;
                GameFacade.Instance.PlayerManager.pCtl.transform.Translate(-dir * Time.deltaTime * 15.5f);
                GameFacade.Instance.PlayerManager.pCtl.transform.position = Common.LimitPosToScreen_X(GameFacade.Instance.PlayerManager.pCtl.transform);
            }
        }
    }
}

public class NiuTouRen_Attack3 : StateBase<NiuTouRen>
{
    public override void Enter(NiuTouRen target)
    {
        base.Enter(target);
        target.PlayAttack3();
        // Attack3 lasts one second, which covers the 0.343 s slam inside PlayAttack3, then chains
        // into Attack1.
        target.gameTimer.Register(1f, () =>
        {
            target.machine.ChangeState(NiuTouRenType.Attack1);
        });
    }
}

public class NiuTouRen_Die : StateBase<NiuTouRen>
{
    public override void Enter(NiuTouRen target)
    {
        base.Enter(target);
        // Stops any DOMove tween started by SuperAttack, so the dying boss is not carried along.
        target.transform.DOKill();
        target.ani.Play("die");
        target.gameTimer.Register(2f, () =>
        {
            // Two seconds in, every object tagged trap is expected to carry a Platform_Move, and
            // each one is told to move.
            GameObject[] traps = GameObject.FindGameObjectsWithTag("trap");
            foreach (var item in traps)
            {
                item.GetComponent<Platform_Move>().DoMove();
            }
        });

        target.gameTimer.Register(4f, () =>
        {
            // If the player is already dying at four seconds, the boss's death callback is
            // skipped.
            if (GameFacade.Instance.PlayerManager.pCtl.pl.cmd is CommandDie)
            {
                return;
            }
            target.OnDieCallBack();
        });
    }
}

public class NiuTouRen_Drop : StateBase<NiuTouRen>
{
    public override void Enter(NiuTouRen target)
    {
        base.Enter(target);
        Vector3 pos = target.transform.position;
        // The boss is placed at the player's x and falls until IsGround is true, and the landing
        // hits a grounded player.
        pos.x = target.GetPlayerPos().x;
        target.transform.position = pos;
        target.LookAtPlayer();
    }

    public override void Execute(NiuTouRen target)
    {
        base.Execute(target);
        if (target.IsGround())
        {
            if (GameFacade.Instance.PlayerManager.pCtl != null && GameFacade.Instance.PlayerManager.pCtl.pl.IsGround())
            {
                GameFacade.Instance.PlayerManager.pCtl.pl.Hit(target);
            }
            target.ShakeCamera();
            target.PlaySound("Sounds/explode");
            target.machine.ChangeState(NiuTouRenType.Idle);
        }
    }
}

public class NiuTouRen_Idle : StateBase<NiuTouRen>
{
    public override void Enter(NiuTouRen target)
    {
        base.Enter(target);
        target.ani.Play("idle");
        float time = 1.5f;

        // Below half health, the pause before moving shrinks from 1.5 s to 0.8 s.
        if (target.CurHp < target.MaxHp / 2)
        {
            time = 0.8f;
        }

        target.gameTimer.Register(time, () =>
        {
            target.machine.ChangeState(NiuTouRenType.Move);
        });
    }
}

public class NiuTouRen_Move : StateBase<NiuTouRen>
{
    public float MoveSpeed;
    public float moveTime;

    public override void Enter(NiuTouRen target)
    {
        base.Enter(target);
        // Each walk lasts a random 0.9 to 1.5 s before it falls through to Attack3.
        moveTime = UnityEngine.Random.Range(0.9f, 1.5f);

        // At or below half health, the boss runs at speed 6 instead of walking at 3.
        if (target.CurHp <= target.MaxHp / 2)
        {
            MoveSpeed = 6;
            target.ani.Play("run");
        }
        else
        {
            MoveSpeed = 3;
            target.ani.Play("walk");
        }
    }

    public override void Execute(NiuTouRen target)
    {
        base.Execute(target);
        target.LookAtPlayer();
        target.Move(MoveSpeed);

        // The box check comes before the distance check, so a box ahead triggers the kicking
        // Attack1 even when the player is close. Being within 1 unit of the player hands control
        // to PlayAi.
        if (Physics2D.OverlapBox(target.attackTf.position, Vector2.one * 2, 0, Defines.GroundMask))
        {
            target.machine.ChangeState(NiuTouRenType.Attack1);
            return;
        }

        if (target.GetDistancePlayer_X() <= 1f)
        {
            target.PlayAi();
            return;
        }

        if (Physics2D.OverlapBox(target.attackTf.position, Vector2.one * 1.5f, 0, Defines.GroundMask))
        {
            target.machine.ChangeState(NiuTouRenType.Attack1);
            return;
        }

        moveTime -= Time.deltaTime;

        if (moveTime <= 0)
        {
            target.machine.ChangeState(NiuTouRenType.Attack3);
        }
    }
}

public class NiuTouRen_SuperAttack : StateBase<NiuTouRen>
{
    public Vector3 movePos;

    public override void Enter(NiuTouRen target)
    {
        base.Enter(target);
        target.ani.Play("run");

        movePos = target.transform.position;
        // The boss heads for x = 0 at speed 6, since the duration is |x| / 6; from x 3, the tween
        // takes 0.5 s.
        movePos.x = 0;

        // isleft is true when the destination lies to the right of the boss, and the flips turn
        // the boss to face the destination.
        bool isleft = movePos.x > target.transform.position.x ? true : false;

        if (isleft && target.IsRight() == false)
        {
            target.Flip();
        }
        else if (isleft == false && target.IsRight() == true)
        {
            target.Flip();
        }

        float t = Mathf.Abs(target.transform.position.x) / 6f;

        // At the center it slams once, flips, and slams toward the other side 0.686 s later. After
        // a further 1.2 s it faces the player and enters Attack1.
        target.transform.DOMove(movePos, t).onComplete = () =>
        {
            target.PlayAttack3();
            target.gameTimer.Register(0.686f, () =>
            {
                target.Flip();
                target.PlayAttack3();
                target.gameTimer.Register(1.2f, () =>
                {
                    target.LookAtPlayer();
                    target.machine.ChangeState(NiuTouRenType.Attack1);
                });
            });
        };
    }

    public override void Execute(NiuTouRen target)
    {
        base.Execute(target);
    }
}
