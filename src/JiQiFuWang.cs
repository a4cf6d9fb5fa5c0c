/*
 * Boss controller that builds a nine-state machine in Awake, starts it in Idle and ticks it after
 * the base Update. States call back into it: PlayAi picks the next attack from a fixed cycle kept
 * in AttackIndex, and CreateWind, CreateFireBullet and CreateThunder spawn the projectiles. Hit
 * subtracts damage, clamps HP at zero and refreshes the boss HP UI. At zero HP it calls
 * gameTimer.Break and switches to Die. Hits that arrive while Die is current are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class JiQiFuWang : EnemyBase
{
    public StateMachine<JiQiFuWang, JiQiFuWangType> machine;

    /// <summary>
    /// Starts at -1, so the first PlayAi call increments it to 0 and picks Attack1.
    /// </summary>
    public int AttackIndex = -1;
    protected override void Awake()
    {
        base.Awake();
        machine = new StateMachine<JiQiFuWang, JiQiFuWangType>(this);

        //idle,move,attack1,attack2,attck3,attck4,combo,throw,die
        machine.AddState(JiQiFuWangType.Idle, new JiQiFuWang_Idle());
        machine.AddState(JiQiFuWangType.Move, new JiQiFuWang_Move());
        machine.AddState(JiQiFuWangType.Attack1, new JiQiFuWang_Attack1());
        machine.AddState(JiQiFuWangType.Attack2, new JiQiFuWang_Attack2());
        machine.AddState(JiQiFuWangType.Attack3, new JiQiFuWang_Attack3());
        machine.AddState(JiQiFuWangType.Attack4, new JiQiFuWang_Attack4());
        machine.AddState(JiQiFuWangType.Combo, new JiQiFuWang_ComBo());
        machine.AddState(JiQiFuWangType.Throw, new JiQiFuWang_Throw());
        machine.AddState(JiQiFuWangType.Die, new JiQiFuWang_Die());
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(JiQiFuWangType.Idle);
    }


    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }


    public void CreateWind()
    {
        var pos = attackTf.position;
        // Only x comes from attackTf; the wind always spawns at the fixed height y = -3.1.
        pos.y = -3.1f;
        var wind = CreateBullet<WindBullet>("wind", pos, "Sounds/attack1");

        Vector3 dir = Vector3.zero;
        //方向朝向玩家
        dir.x = Mathf.Sign(transform.localScale.x);
        dir.y = 0;

        wind.transform.localScale = new Vector3(dir.x, 1f, 1f);
        wind.dir = dir;
    }

    public void CreateFireBullet(Vector3 dir)
    {
        // Fireballs spawn at the boss's own position, not at attackTf. Attack and MoveSpeed are
        // overridden after creation.
        var bullet = CreateBullet<BulletBase>("sunBullet", transform.position, "Sounds/fireball");
        bullet.dir = dir;
        bullet.Attack = 4f;
        bullet.MoveSpeed = 15f;
    }

    public void CreateThunder()
    {
        int thunderCount = 3;
        // Keeps the boss's horizontal screen position but forces viewport y to 0.5, the vertical
        // middle of the screen.
        Vector2 viewPort = Camera.main.WorldToViewportPoint(transform.position);
        viewPort.y = 0.5f;
        Vector3 worldPos = Camera.main.ViewportToWorldPoint(viewPort);
        worldPos.z = 0f;
        // Facing is read once, so every delayed strike steps the same way even if the boss turns
        // in the meantime.
        bool _isRight = IsRight();
        for (int i = 0; i < thunderCount; i++)
        {
            // Strikes are registered at delays 0, 0.15 and 0.3. All three lambdas share the one
            // captured worldPos, and each moves it after placing its strike. Example: from x = 0
            // with _isRight true, the strikes land at 0, 3.5 and 7.
            gameTimer.Register(i * 0.15f, () =>
            {
                Thunder thunder = SimpleFactory.CreateModel<Thunder>("thunder");
                thunder.Attack = 3f;

                thunder.transform.position = worldPos;
                //顺便也修改下座位
                if (_isRight)
                {
                    worldPos.x += 3.5f;
                }
                else
                {
                    worldPos.x -= 3.5f;
                }
            });
        }
    }

    public override void Hit(object args)
    {
        // Once Die is current, further hits leave HP and the UI unchanged, and Die is not entered
        // again.
        if (machine.Current is JiQiFuWang_Die) return;
        // Damage arrives as an object and is parsed from its string form; a non-integer payload
        // makes int.Parse throw.
        CurHp -= int.Parse(args.ToString());
        if (CurHp <= 0)
        {
            CurHp = 0;
        }
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
        base.Hit(args);
        // Checked after base.Hit, so the base reaction also runs for the killing blow. Break is
        // called before ChangeState, so the Die state's own Register call comes after it.
        if (CurHp == 0)
        {
            gameTimer.Break();
            machine.ChangeState(JiQiFuWangType.Die);
        }
    }

    /// <summary>
    /// 简单的AI
    /// </summary>
    public void PlayAi()
    {
        // Wraps after 4, giving the cycle Attack1, Attack2, Attack3, Attack4, Throw, then Attack1
        // again. Combo is never chosen here.
        AttackIndex++;
        if (AttackIndex > 4)
        {
            AttackIndex = 0;
        }
        switch (AttackIndex)
        {

            case 0:
                //近身攻击
                machine.ChangeState(JiQiFuWangType.Attack1);

                break;
            case 1:
                //近身攻击
                machine.ChangeState(JiQiFuWangType.Attack2);
                break;
            case 2:
                machine.ChangeState(JiQiFuWangType.Attack3);
                break;
            case 3:
                machine.ChangeState(JiQiFuWangType.Attack4);
                break;
            case 4:
                machine.ChangeState(JiQiFuWangType.Throw);
                break;
        }
    }
}
