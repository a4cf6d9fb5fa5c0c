/*
 * Turtle boss actor: Awake registers five states, Start enters Idle, and Update ticks the machine.
 * Idle calls ChangeAttack, which rotates through the three attacks in a fixed order, and each
 * attack returns to Idle. Damage handling matches the other bosses, while CreateFireBullet and the
 * custom IsGround serve the attack states.
 */
using UnityEngine;
using DG.Tweening;

public class WuGui : EnemyBase
{
    /// <summary>
    /// bulletCount sets how many fireballs one volley launches.
    /// </summary>
    public int bulletCount = 3;
    public StateMachine<WuGui, WuGuiType> machine;
    public int AttackIndex;
    public Transform attack2Tf;
    public Transform attack3Tf;

    protected override void Awake()
    {
        base.Awake();
        attack2Tf = transform.Find("attack2");
        attack3Tf = transform.Find("attack3");
        // Starting at -1 makes the first ChangeAttack pick index 0, which is Attack1.
        AttackIndex = -1;
        machine = new StateMachine<WuGui, WuGuiType>(this);
        machine.AddState(WuGuiType.Idle, new WuGui_Idle());
        machine.AddState(WuGuiType.Attack1, new WuGui_Attack1());
        machine.AddState(WuGuiType.Attack2, new WuGui_Attack2());
        machine.AddState(WuGuiType.Attack3, new WuGui_Attack3());
        machine.AddState(WuGuiType.Die, new WuGui_Die());
    }

    public override bool IsRight()
    {
        // Returns the opposite of the base facing test, so base logic that depends on IsRight sees
        // the reversed answer for this actor.
        return !base.IsRight();
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(WuGuiType.Idle);
    }

    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.transform.CompareTag("wall"))
        {
            Flip();
        }
    }

    public void ChangeAttack()
    {
        // The index cycles 0, 1, 2, 0, so attacks come in the order Attack1, Attack2, Attack3 and
        // then repeat.
        AttackIndex++;
        if(AttackIndex > 2)
        {
            AttackIndex = 0;
        }
        switch(AttackIndex)
        {
            case 0:
                machine.ChangeState(WuGuiType.Attack1);
                break;
            case 1:
                machine.ChangeState(WuGuiType.Attack2);
                break;    
            case 2:
                machine.ChangeState(WuGuiType.Attack3);
                break;
        }
    }

    public override void Hit(object args)
    {
        // Hits during Die are ignored. Damage is read from the argument's string form, clamped at
        // 0, and shown on the boss bar before base.Hit runs.
        if(machine.Current is WuGui_Die)
        {
            return;
        }
        CurHp -= int.Parse(args.ToString());
        if (CurHp <= 0)
        {
            CurHp = 0;
        }
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
        base.Hit(args);
        if (CurHp == 0)
        {
            // At zero health the shared timer is broken before switching to Die.
            gameTimer.Break();
            machine.ChangeState(WuGuiType.Die);
        }
    }

    /// <summary>
    /// 创建火球
    /// </summary>
    public void CreateFireBullet()
    {
        // All fireballs leave attackTf along the same direction, from the body center toward
        // attackTf. With the default count of 3 they get impulse forces 5, 10 and 15, so each one
        // travels a different distance.
        for (int i = 0; i < bulletCount; i++)
        {
            WuGui_Bullet bul = SimpleFactory.CreateModel<WuGui_Bullet>("wuguiBullet");
            Vector2 dir = (attackTf.position - transform.position).normalized;
            bul.Init(dir, 5 * (i + 1));
            bul.transform.position = attackTf.position;
        }
    }

    public override bool IsGround()
    {
        // Ground means any GroundMask collider within 1.2 units of the center; the returned
        // collider converts to true when one is found.
        return Physics2D.OverlapCircle(transform.position, 1.2f, Defines.GroundMask);
    }
}
