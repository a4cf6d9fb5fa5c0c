/*
 * Boss enemy driven by a state machine. Awake registers its eight states, Start enters Drop, and
 * each Update ticks the current state. Hit subtracts damage, refreshes the boss health bar and, at
 * zero health, calls gameTimer.Break before switching to Die. PlayAi and PlayAttack3 are helpers
 * the states call: the first advances a counter to pick the next attack, and the second plays the
 * slam and drops a box near the boss.
 */
using System;
using UnityEngine;

public class NiuTouRen : EnemyBase
{
    public StateMachine<NiuTouRen, NiuTouRenType> machine;
    public Transform checkGroundTf;
    public CapsuleCollider2D col;
    /// <summary>
    /// Starts at -1, so the first PlayAi call increments it to 0.
    /// </summary>
    public int AttackIndex = -1;

    protected override void Awake()
    {
        base.Awake();
        col = GetComponent<CapsuleCollider2D>();
        checkGroundTf = transform.Find("checkGround");
        machine = new StateMachine<NiuTouRen, NiuTouRenType>(this);
        machine.AddState(NiuTouRenType.Idle, new NiuTouRen_Idle());
        machine.AddState(NiuTouRenType.Move, new NiuTouRen_Move());
        machine.AddState(NiuTouRenType.Attack1, new NiuTouRen_Attack1());
        machine.AddState(NiuTouRenType.Attack2, new NiuTouRen_Attack2());
        machine.AddState(NiuTouRenType.Attack3, new NiuTouRen_Attack3());
        machine.AddState(NiuTouRenType.Drop, new NiuTouRen_Drop());
        machine.AddState(NiuTouRenType.Die, new NiuTouRen_Die());
        machine.AddState(NiuTouRenType.SuperAttack, new NiuTouRen_SuperAttack());
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(NiuTouRenType.Drop);
    }

    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    public override bool IsGround()
    {
        return Physics2D.OverlapCircle(checkGroundTf.position, 0.2f, Defines.GroundMask);
    }

    public override void Hit(object args)
    {
        if (machine.Current is NiuTouRen_Die) return;
        // Damage arrives as an object whose string form must parse as an int; a non-numeric
        // argument makes int.Parse throw.
        CurHp -= int.Parse(args.ToString());
        if (CurHp <= 0) CurHp = 0;
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
        base.Hit(args);
        if (CurHp == 0)
        {
            gameTimer.Break();
            machine.ChangeState(NiuTouRenType.Die);
            return;
        }
    }

    public void PlayAi()
    {
        // The counter cycles 0, 1, 2, 0; after index 2, the next call resets it to 0 and picks
        // Attack2.
        AttackIndex++;
        if (AttackIndex > 2)
        {
            AttackIndex = 0;
        }
        switch (AttackIndex)
        {
            case 0:
                machine.ChangeState(NiuTouRenType.Attack2);
                break;
            case 1:
                // Below half health (under 50 when MaxHp is 100), Random.Range(0, 4) yields 0 to
                // 3, so SuperAttack is chosen three times in four and Attack3 otherwise.
                if (CurHp < MaxHp / 2)
                {
                    if (UnityEngine.Random.Range(0, 4) != 0)
                    {
                        machine.ChangeState(NiuTouRenType.SuperAttack);
                        return;
                    }
                    machine.ChangeState(NiuTouRenType.Attack3);
                }
                else
                {
                    machine.ChangeState(NiuTouRenType.Attack3);
                }
                break;
        }
    }

    public void PlayAttack3()
    {
        ani.Play("attack3", 0, 0);
        // The slam lands 0.343 s into the animation. It shakes the camera, hits the player only if
        // they are grounded, and spawns a box.
        gameTimer.Register(0.343f, () =>
        {
            ShakeCamera();
            PlaySound("Sounds/explodemini");

            if (GameFacade.Instance.PlayerManager.pCtl != null)
            {
                if (GameFacade.Instance.PlayerManager.pCtl.pl.IsGround())
                {
                    GameFacade.Instance.PlayerManager.pCtl.pl.Hit(this);
                }

                Vector3 pos = transform.position;
                // The box spawns 2 units in front of the facing side, clamped to x in [-4, 5], at
                // height 5. For example, a boss at x 4 facing right gives 6, which is clamped to
                // 5.
                pos.x += Mathf.Sign(transform.localScale.x) * 2;
                pos.x = Mathf.Clamp(pos.x, -4, 5);
                pos.y = 5f;
                BigBoxBullet bullet = CreateBullet<BigBoxBullet>("box", pos, "Sounds/drop");
                // Keeps the falling box from colliding with the boss's own capsule.
                Physics2D.IgnoreCollision(col, bullet.col);
            }
        });
    }
}
