/*
 * Boss actor GongFuMao. Awake finds its child transforms and registers nine states, Start enters
 * Idle, and Update steps the machine each frame. Hit ignores damage once Die is current, clamps
 * health at zero, refreshes the boss bar, and calls gameTimer.Break before switching to Die. The
 * states call PlayAi to choose the next move.
 */
using UnityEngine;

public class GongFuMao : EnemyBase
{
    public StateMachine<GongFuMao, GongFuMaoType> machine;
    public Transform attack2Tf;
    [HideInInspector]
    public int AttackIndex = -1;


    public Transform checkGroundTf;

    protected override void Awake()
    {
        base.Awake();

        attack2Tf = transform.Find("attack2");
        checkGroundTf = transform.Find("checkGround");

        machine = new StateMachine<GongFuMao, GongFuMaoType>(this);

        machine.AddState(GongFuMaoType.Idle, new GongFuMao_Idle());
        machine.AddState(GongFuMaoType.Move, new GongFuMao_Move());
        machine.AddState(GongFuMaoType.Die, new GongFuMao_Die());
        machine.AddState(GongFuMaoType.Attack_1, new GongFuMao_Attack_1());
        machine.AddState(GongFuMaoType.Attack_2, new GongFuMao_Attack_2());
        machine.AddState(GongFuMaoType.Attack_Up, new GongFuMao_Attack_Up());
        machine.AddState(GongFuMaoType.Fly_Roll, new GongFuMao_Fly_Roll());
        machine.AddState(GongFuMaoType.Attack_3, new GongFuMao_Attack_3());
        machine.AddState(GongFuMaoType.FireBall, new GongFuMao_FireBall());
    }

    public override bool IsGround()
    {
        // Overlap circle of radius 0.02 at checkGround against GroundMask. The returned Collider2D
        // converts to bool through Unity's implicit operator, so any overlap counts as grounded.
        return Physics2D.OverlapCircle(checkGroundTf.position, 0.02f, Defines.GroundMask);
    }

    protected override void Start()
    {
        base.Start();  
        machine.SetCurrentState(GongFuMaoType.Idle);
    }

    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    public override void Hit(object args)
    {
        if (machine.Current is GongFuMao_Die)
        {
            return;
        }
        // Damage is parsed from the argument's string form, so 15 or "15" both subtract 15. A
        // non-numeric argument makes int.Parse throw.
        CurHp -= int.Parse(args.ToString());
        if (CurHp <= 0)
        {
            CurHp = 0;
        }
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
        base.Hit(args); 
        if (CurHp == 0)
        {
            gameTimer.Break();
            machine.ChangeState(GongFuMaoType.Die);
        }
    }

    //与公孙胜学习到的武林秘籍 可以发火球
    public void PlayAi()
    {
        // AttackIndex starts at -1, so the first call picks 0. The cycle is Move, Fly_Roll,
        // Attack_3, FireBall, then back to Move.
        AttackIndex++;
        if (AttackIndex > 3)
        {
            AttackIndex = 0;
        } 
        switch (AttackIndex)
        {
            case 0:
                machine.ChangeState(GongFuMaoType.Move);
                break;
            case 1:
                machine.ChangeState(GongFuMaoType.Fly_Roll);
                break;
            case 2:
                machine.ChangeState(GongFuMaoType.Attack_3);
                break;
            case 3:
                machine.ChangeState(GongFuMaoType.FireBall);
                break;
            default:
                break;
        }
    }
}
