/*
 * Boss enemy driven by a state machine. Awake finds named child transforms and registers twelve
 * states, starting in Idle. Update ticks the machine after the base update. Hit applies damage and
 * switches to Die at zero, and PlayAi cycles through six attack states in a fixed order. State
 * classes such as DanDing_AirAttack call back into this component to spawn bullets and change
 * state.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// boss当当
/// </summary>
public class DanDing : EnemyBase
{
    public StateMachine<DanDing, DanDingType> machine;
    public Transform attack2;
    public Transform attack3;
    public Transform attack4;
    public Transform groundTf;
    protected override void Awake()
    {
        base.Awake();
        // Transform.Find returns null when no child has that name. groundTf must exist, because
        // IsGround reads it.
        attack2 = transform.Find("attack2");
        attack3 = transform.Find("attack3");
        attack4 = transform.Find("attack4");
        groundTf = transform.Find("ground");
        machine = new StateMachine<DanDing, DanDingType>(this);
        machine.AddState(DanDingType.Idle, new DanDing_Idle());
        machine.AddState(DanDingType.AirAttack, new DanDing_AirAttack());
        machine.AddState(DanDingType.GroundAttack, new DanDing_GroundAttack());
        machine.AddState(DanDingType.Dash, new DanDing_Dash());
        machine.AddState(DanDingType.DashAttack, new DanDing_DashAttack());
        machine.AddState(DanDingType.AirShoot, new DanDing_AirShoot());
        machine.AddState(DanDingType.Run, new DanDing_Run());
        machine.AddState(DanDingType.GroundShoot, new DanDing_GroundShoot());
        machine.AddState(DanDingType.GroundDoubleShoot, new DanDing_GroundDoubleShoot());
        machine.AddState(DanDingType.Die, new DanDing_Die());
        machine.AddState(DanDingType.Jump, new DanDing_Jump());
        machine.AddState(DanDingType.Fall, new DanDing_Fall());
        machine.SetCurrentState(DanDingType.Idle);
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
        if (machine != null)
            machine.OnUpdate();
    }

    public override bool IsGround()
    {
        // The small circle of radius 0.02 at groundTf counts as grounded when any collider on
        // GroundMask overlaps it. The returned collider converts to true when it is not null.
        return Physics2D.OverlapCircle(groundTf.position, 0.02f, Defines.GroundMask);
    }

    public int AttackIndex = -1;
    public override void Hit(object args)
    {
        // Damage is ignored while the boss is dying or dashing.
        if (machine.Current is DanDing_Die ||
            machine.Current is DanDing_Dash)
        {
            return;
        }
        // args is parsed as an integer after ToString, so either "3" or 3 works, while non-integer
        // text throws FormatException.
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
            machine.ChangeState(DanDingType.Die);
        }
    }

    public void PlayAi()
    {
        // AttackIndex starts at -1, so the first call picks 0, GroundShoot. After 5 it goes to 6
        // and wraps back to 0, which is GroundShoot again.
        AttackIndex += 1;
        if (AttackIndex > 5)
        {
            AttackIndex = 0;
        }
        switch (AttackIndex)
        {
            case 0:
                machine.ChangeState(DanDingType.GroundShoot);
                break;
            case 1:
                machine.ChangeState(DanDingType.DashAttack);
                break;
            case 2:
                machine.ChangeState(DanDingType.Run);
                break;
            case 3:
                machine.ChangeState(DanDingType.GroundAttack);
                break;
            case 4:
                machine.ChangeState(DanDingType.Jump);
                break;
            case 5:
                machine.ChangeState(DanDingType.AirShoot);
                break;
        }
    }

    public void CreateSwordBullet()
    {
        //子弹创建
        JiJiaJianShiBullet swordBullet = SimpleFactory.CreateModel<JiJiaJianShiBullet>("circleBullet");
        //子弹方向设置
        swordBullet.Init((int)Mathf.Sign(transform.localScale.x));
        //子弹位置放置
        swordBullet.transform.position = this.transform.position;
        //子弹攻击力
        swordBullet.Attack = Attack;
    }

    public void CreateLittleBullet(int dir, Vector3 pos)
    {
        //子弹创建
        LittleBullet littleBullet = CreateBullet<LittleBullet>("littleBullet", pos, "Sounds/iceball");
        //子弹方向设置
        Vector3 _dir = Vector3.zero;
        // The facing sign times dir: with a scale x of -2 and a dir of 1, the bullet moves toward
        // -x. Mathf.Sign returns 1 for 0.
        _dir.x = Mathf.Sign(transform.localScale.x) * dir;
        _dir.y = 0;
        littleBullet.dir = _dir;
        //子弹攻击力
        littleBullet.Attack = 3;
        littleBullet.MoveSpeed = 15;
    }
}
