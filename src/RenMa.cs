/*
 * Boss enemy driven by a state machine with nine states, registered in Awake, started in Idle and
 * ticked each Update. Hit clamps health, refreshes the boss bar and, at zero, calls
 * gameTimer.Break and switches to Die. PlayAi steps through a fixed seven-move rotation, and
 * hitting a wall while running turns the boss around.
 */
using UnityEngine;

public class RenMa : EnemyBase
{
    public StateMachine<RenMa, RenMaType> machine;
    /// <summary>
    /// Starts at -1, so the first PlayAi call picks index 0, Walk.
    /// </summary>
    public int AttackIndex = -1;

    protected override void Awake()
    {
        base.Awake();

        machine = new StateMachine<RenMa, RenMaType>(this);
        machine.AddState(RenMaType.Idle, new RenMa_Idle());
        machine.AddState(RenMaType.Walk, new RenMa_Walk());
        machine.AddState(RenMaType.Run, new RenMa_Run());
        machine.AddState(RenMaType.Attack1, new RenMa_Attack1());
        machine.AddState(RenMaType.Attack2, new RenMa_Attack2());
        machine.AddState(RenMaType.Attack3, new RenMa_Attack3());
        machine.AddState(RenMaType.Warscream, new RenMa_Warscream());
        machine.AddState(RenMaType.Jump, new RenMa_Jump());
        machine.AddState(RenMaType.Die, new RenMa_Die());
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(RenMaType.Idle);
    }
    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    public override void Hit(object args)
    {
        if (machine.Current is RenMa_Die) return;
        // Damage is the integer parsed from the argument's string form, and health floors at zero
        // so the bar never receives a negative value.
        CurHp -= int.Parse(args.ToString());
        if (CurHp <= 0) CurHp = 0;
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
        base.Hit(args);
        if (CurHp == 0)
        {
            gameTimer.Break();
            machine.ChangeState(RenMaType.Die);
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.CompareTag("wall") && machine.Current is RenMa_Run)
        {
            Flip();
        }
    }

    public void PlayAi()
    {
        AttackIndex++;

        // Wraps after 6, giving the sequence Walk, Attack2, Jump, Attack1, Run, Attack3,
        // Warscream, then Walk again.
        if (AttackIndex > 6)
        {
            AttackIndex = 0;
        }

        switch (AttackIndex)
        {
            case 0:
                machine.ChangeState(RenMaType.Walk);
                break;
            case 1:
                machine.ChangeState(RenMaType.Attack2);
                break;
            case 2:
                machine.ChangeState(RenMaType.Jump);
                break;
            case 3:
                machine.ChangeState(RenMaType.Attack1);
                break;
            case 4:
                machine.ChangeState(RenMaType.Run);
                break;
            case 5:
                machine.ChangeState(RenMaType.Attack3);
                break;
            case 6:
                machine.ChangeState(RenMaType.Warscream);
                break;
        }
    }
}
