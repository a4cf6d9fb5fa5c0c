/*
 * Boss enemy driven by a state machine whose states are registered in Awake, started in Idle and
 * ticked each Update. Hit clamps health, updates the boss bar and switches to Die at zero. It also
 * offers bullet spawners the states call: four orbiting bullets spaced 90 degrees apart, and
 * delayed shots either aimed at the player or sent straight along the facing direction.
 */
using UnityEngine;

public class NvWu : EnemyBase
{
    public StateMachine<NvWu, NvWuType> machine;

    protected override void Awake()
    {
        base.Awake();
        machine = new StateMachine<NvWu, NvWuType>(this);
        machine.AddState(NvWuType.Idle, new NvWu_Idle());
        machine.AddState(NvWuType.Move, new NvWu_Move());
        machine.AddState(NvWuType.Die, new NvWu_Die());
        machine.AddState(NvWuType.Skill6, new NvWu_Skill6());
        machine.AddState(NvWuType.Skill7, new NvWu_Skill7());
        machine.AddState(NvWuType.Skill8, new NvWu_Skill8());
        machine.AddState(NvWuType.Skill9, new NvWu_Skill9());
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(NvWuType.Idle);
    }

    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Walls turn the boss around only while it is in Move, so it paces back and forth.
        if (col.transform.CompareTag("wall") && machine.Current is NvWu_Move)
        {
            Flip();
        }
    }

    public override bool IsGround()
    {
        // Ground is probed with a 0.66-radius circle around the boss's own position.
        return Physics2D.OverlapCircle(transform.position, 0.66f, Defines.GroundMask);
    }

    public void CreateAroundBullet()
    {
        NvWu_AroundBullet b = SimpleFactory.CreateModel<NvWu_AroundBullet>("nvwuBullet");
        NvWu_AroundBullet b1 = SimpleFactory.CreateModel<NvWu_AroundBullet>("nvwuBullet");
        NvWu_AroundBullet b2 = SimpleFactory.CreateModel<NvWu_AroundBullet>("nvwuBullet");
        NvWu_AroundBullet b3 = SimpleFactory.CreateModel<NvWu_AroundBullet>("nvwuBullet");
        b.Init(transform, 0);
        b1.Init(transform, 90);
        b2.Init(transform, 180);
        b3.Init(transform, 270);
    }

    public void CreateBullet(float t)
    {
        // The shot is created when the timer fires, so it starts at the attack point and takes the
        // player's direction at that moment, not at scheduling time.
        gameTimer.Register(t, () =>
        {
            PlaySound("Sounds/iceball");
            NvWu_Bullet b = SimpleFactory.CreateModel<NvWu_Bullet>("nvwuBullet");
            b.transform.position = attackTf.position;
            b.dir = GetPlayerDir();
        });
    }

    public void CreateBulletHorizontal(float t)
    {
        gameTimer.Register(t, () =>
        {
            PlaySound("Sounds/iceball");
            NvWu_Bullet b = SimpleFactory.CreateModel<NvWu_Bullet>("nvwuBullet");
            b.transform.position = attackTf.position;
            Vector3 dir = Vector3.zero;
            // Only the sign of the scale's x is used, so the shot flies flat, left or right,
            // toward the facing side.
            dir.x = Mathf.Sign(transform.localScale.x);
            dir.y = 0;
            b.dir = dir;
        });
    }

    public override void Hit(object args)
    {
        if (machine.Current is NvWu_Die) return;
        CurHp -= int.Parse(args.ToString());
        if (CurHp <= 0) CurHp = 0;
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
        base.Hit(args);
        if (CurHp == 0)
        {
            gameTimer.Break();
            machine.ChangeState(NvWuType.Die);
        }
    }
}
