/*
 * Controller for this boss: builds six states, starts in Idle and ticks the machine each Update.
 * Walls flip it only during Move. Hit ignores calls while Die is current, clamps HP at zero,
 * updates the boss HP UI and runs the base reaction. At zero HP it calls Break and switches to
 * Die.
 */
using UnityEngine;

public class NiutTou : EnemyBase
{
    public StateMachine<NiutTou, NiuTouType> machine;

    protected override void Awake()
    {
        base.Awake();
        machine = new StateMachine<NiutTou, NiuTouType>(this);

        machine.AddState(NiuTouType.Idle, new NiutTou_Idle());
        machine.AddState(NiuTouType.Idle2, new NiuTou_Idle2());
        machine.AddState(NiuTouType.Move, new NiuTou_Move());
        machine.AddState(NiuTouType.Attack, new NiuTou_Attack());
        machine.AddState(NiuTouType.Die, new NiutTou_Die());
        machine.AddState(NiuTouType.MoveToPlayer, new NiuTou_MoveToPlayer());
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(NiuTouType.Idle);
    }

    public override bool IsRight()
    {
        // Inverts the base result for this boss only.
        return !base.IsRight();
    }

    protected override void Update()
    {
        base.Update();

        machine?.OnUpdate();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Uses a physical collision rather than a trigger, and flips only during the accelerating
        // Move state.
        if (col.transform.CompareTag("wall"))
        {
            if (machine.Current is NiuTou_Move)
            {
                Flip();
            }
        }

    }
    public override void Hit(object args)
    {
        if (machine.Current is NiutTou_Die) return;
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
            machine.ChangeState(NiuTouType.Die);
        }
    }
}
