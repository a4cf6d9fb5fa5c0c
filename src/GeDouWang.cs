/*
 * Boss controller for GeDouWang. Awake builds a state machine holding one instance per state, and
 * Start enters Idle. Each frame it advances the inherited timer before updating the machine. Hit
 * applies damage, ignores hits while dying or during the teleport-shot state, and switches to Die
 * at 0 HP. PlayAi walks a fixed rotation of four attacks, while the state classes use the boss for
 * facing, impulses, hit checks and bullets and chain to one another through machine.ChangeState.
 */
using DG.Tweening;
using UnityEngine;

public class GeDouWang : EnemyBase
{
    public StateMachine<GeDouWang, GeDouWangType> machine;

    /// <summary>
    /// Extra attack points found by child name in Awake; states pick one per move, such as
    /// attack3Tf for melee boxes and attack2Tf for the thunder bird shot.
    /// </summary>
    public Transform attack2Tf;
    public Transform attack3Tf;
    public Transform attack4Tf;



    protected override void Awake()
    {
        base.Awake();

        attack2Tf = transform.Find("attack2");
        attack3Tf = transform.Find("attack3");
        attack4Tf = transform.Find("attack4");

        // Each state is added once and reused, so fields on a state, like Bullet_Attack_4's shot
        // counter, persist across entries.
        machine = new StateMachine<GeDouWang, GeDouWangType>(this);

        machine.AddState(GeDouWangType.Idle,new GeDouWang_Idle());
        machine.AddState(GeDouWangType.Die, new GeDouWang_Die());
        machine.AddState(GeDouWangType.Combo_Attack, new GeDouWang_Combo_Attack());
        machine.AddState(GeDouWangType.Fly, new GeDouWang_Fly());
        machine.AddState(GeDouWangType.Attack_Down, new GeDouWang_AttackDown());
        machine.AddState(GeDouWangType.Bullet_Attack_1, new GeDouWang_Bullet_Attack_1()); 
        machine.AddState(GeDouWangType.Bullet_Attack_2, new GeDouWang_Bullet_Attack_2());
        machine.AddState(GeDouWangType.Bullet_Attack_3, new GeDouWang_Bullet_Attack_3());
        machine.AddState(GeDouWangType.Bullet_Attack_4, new GeDouWang_Bullet_Attack_4());
    }

    protected override void Start()
    {
        base.Start();

        // The first state is set in Start, after Awake has registered every state.
        machine.SetCurrentState(GeDouWangType.Idle);
    }

    public override bool IsGround()
    {
        // A collider on GroundMask within 0.7 of the pivot counts as ground; the returned
        // Collider2D converts to false when none is found.
        return Physics2D.OverlapCircle(transform.position, 0.7f, Defines.GroundMask);
    }

    protected override void Update()
    {
        base.Update();

        // Runs after base.Update, so timer callbacks due this frame run before the machine
        // updates.
        machine?.OnUpdate();
    }

    public override void Hit(object args)
    {
        // No damage while dying, and none during Bullet_Attack_4's fade-teleport shots.
        if (machine.Current is GeDouWang_Die) return;
        if (machine.Current is GeDouWang_Bullet_Attack_4) return;
        // Damage is parsed as an integer, and HP is clamped at 0 so base.Hit sees exactly 0 on the
        // killing blow: CurHp 3 hit for 5 becomes 0, not -2.
        CurHp -= int.Parse(args.ToString());
        if(CurHp<=0)
        {
            CurHp = 0;
        }
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
        base.Hit(args);
        if(CurHp==0)
        {
            // Break runs before ChangeState, so it comes ahead of the one-second callback that Die
            // registers.
            gameTimer.Break();

            machine.ChangeState(GeDouWangType.Die);

        }
    }

    /// <summary>
    /// Starts at -1 so the first PlayAi call selects case 0.
    /// </summary>
    public int AttackIndex = -1;
    /// <summary>
    /// 规定攻击序列
    /// </summary>
    public void PlayAi()
    {
        AttackIndex += 1;
        // Wraps after 3, giving the cycle Combo_Attack, Bullet_Attack_1, Bullet_Attack_2,
        // Bullet_Attack_4, then Combo_Attack again; Bullet_Attack_3 and Attack_Down are not in
        // this rotation.
        if (AttackIndex > 3)
        {
            AttackIndex = 0;
        }
        switch (AttackIndex)
        {
            case 0:
                machine.ChangeState(GeDouWangType.Combo_Attack);
                break;
            case 1:
                machine.ChangeState(GeDouWangType.Bullet_Attack_1);
                break;
            case 2:
                machine.ChangeState(GeDouWangType.Bullet_Attack_2);
                break;
            case 3:
                machine.ChangeState(GeDouWangType.Bullet_Attack_4);
                break;
        }
    }
}
