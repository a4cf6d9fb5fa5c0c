/*
 * Boss actor for ShiTouRen. Awake wires six states into a state machine, Start puts it in Idle,
 * and Update ticks it each frame. The states chain Idle, Move, Attack1, Attack2, Attack3 and back
 * to Idle. The class also takes damage, switching to Die at zero health, and spawns the rock and
 * beam projectiles that the attack states call for.
 */
using UnityEngine;
using DG.Tweening;

public class ShiTouRen : EnemyBase
{
    public StateMachine<ShiTouRen, ShiTouRenType> machine;
    public Transform attack2Tf;

    protected override void Awake()
    {
        base.Awake();
        // attack2Tf is found by child name and serves as the spawn point for the aimed rock in
        // Attack1.
        attack2Tf = transform.Find("attack2");
        MoveSpeed = 5;
        machine = new StateMachine<ShiTouRen, ShiTouRenType>(this);
        machine.AddState(ShiTouRenType.Idle, new ShiTouRen_Idle());
        machine.AddState(ShiTouRenType.Move, new ShiTouRen_Move());
        machine.AddState(ShiTouRenType.Die, new ShiTouRen_Die());
        machine.AddState(ShiTouRenType.Attack1, new ShiTouRen_Attack1());
        machine.AddState(ShiTouRenType.Attack2, new ShiTouRen_Attack2());
        machine.AddState(ShiTouRenType.Attack3, new ShiTouRen_Attack3());
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(ShiTouRenType.Idle);
    }

    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    public override void Hit(object args)
    {
        // Hits during Die are ignored, so the death sequence starts only once.
        if(machine.Current is ShiTouRen_Die)
        {
            return;
        }
        // Damage arrives as an object and is read through its string form, so it must print as an
        // integer. Health is clamped at 0 before the boss health bar is updated.
        CurHp -= int.Parse(args.ToString());
        if (CurHp <= 0)
        {
            CurHp = 0;
        }
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
        base.Hit(args);
        if (CurHp == 0)
        {
            // The shared timer is broken before switching to Die.
            gameTimer.Break();
            machine.ChangeState(ShiTouRenType.Die);
        }
    }

    /// <summary>
    /// The direction is used as given, and the rock multiplies it by its speed, so the vector's
    /// length scales how fast it flies.
    /// </summary>
    public void CreateBullet(Vector3 dir, Vector3 pos)
    {
        ShiTouRen_Bullet bullet = SimpleFactory.CreateModel<ShiTouRen_Bullet>("shitou_bullet");
        bullet.Init(dir);
        bullet.transform.position = pos;
    }

    public void CreateLineBullet()
    {
        ShiTouRen_LineBullet lineBullet = SimpleFactory.CreateModel<ShiTouRen_LineBullet>("lineBullet");
        lineBullet.Attack = Attack;
        lineBullet.transform.position = attackTf.position;
        // The sign of the boss's x scale mirrors the beam to point the way the boss faces. The
        // beam copies Attack and is destroyed after 1 s.
        float x = Mathf.Sign(transform.localScale.x);
        Vector3 scale = lineBullet.transform.localScale;
        scale.x *= x;
        lineBullet.transform.localScale = scale;
        Destroy(lineBullet.gameObject, 1);
    }
}
