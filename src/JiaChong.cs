/*
 * Controller for this boss: builds a seven-state machine, starts it in Idle and ticks it each
 * Update. Ground detection is a 1-unit circle test. A wall trigger turns the boss around only
 * during MoveForward. Hit follows the same flow as JiQiFuWang into the Die state. CreateShiTou
 * drops a row of stones from the top of the screen for Attack1.
 */
using UnityEngine;

public class JiaChong : EnemyBase
{
    public StateMachine<JiaChong, JiaChongType> machine;

    protected override void Awake()
    {
        base.Awake();
        machine = new StateMachine<JiaChong, JiaChongType>(this);

        machine.AddState(JiaChongType.Idle, new JiaChong_Idle());
        machine.AddState(JiaChongType.Attack1, new JiaChong_Attack1());
        machine.AddState(JiaChongType.Attack2, new JiaChong_Attack2());
        machine.AddState(JiaChongType.Die, new JIaChong_Die());
        machine.AddState(JiaChongType.MoveBack, new JiaChong_MoveBack());
        machine.AddState(JiaChongType.MoveForward, new JiaChong_MoveForward());
        machine.AddState(JiaChongType.Jump, new JiaChong_Jump());
    }



    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(JiaChongType.Idle);
    }
    public override bool IsGround()
    {
        // Jump uses this test, after its delay, to detect landing.
        return Physics2D.OverlapCircle(transform.position, 1f, Defines.GroundMask);
    }

    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {

        // Trigger-based, so walls do not physically stop the body. The flip is limited to forward
        // walking.
        if (col.transform.CompareTag("wall"))
        {
            //贴墙则转向
            if (machine.Current is JiaChong_MoveForward)
            {
                Flip();
            }
        }
    }

    public override void Hit(object args)
    {
        if (machine.Current is JIaChong_Die) return;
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
            machine.ChangeState(JiaChongType.Die);
        }
    }

    public void CreateShiTou()
    {
        int stoneCount = 10;
        Vector2 viewPort = Camera.main.WorldToViewportPoint(transform.position);
        // Viewport y = 1 is the top screen edge; x keeps the boss's screen column.
        viewPort.y = 1f;
        Vector3 worldPos = Camera.main.ViewportToWorldPoint(viewPort);
        worldPos.z = 0f;
        bool _isRight = IsRight();
        for (int i = 0; i < stoneCount; i++)
        {
            var model = SimpleFactory.CreateModel("jiachongBullet");
            // JiaChong_Bullet is attached here, and its collision handling decides when each stone
            // is destroyed.
            model.AddComponent<JiaChong_Bullet>();

            //顺便也修改下座位
            if (_isRight)
            {
                // The step is applied before each stone is placed, so even the first stone is
                // offset. Example: from x = 0 with _isRight true, the ten stones sit at 2.5, 5, …
                // 25.
                worldPos.x += 2.5f;
            }
            else
            {
                worldPos.x -= 2.5f;
            }
            model.transform.position = worldPos;
        }
    }
}
