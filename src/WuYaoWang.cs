/*
 * A boss enemy driven by a state machine with seven states, registered in Awake, with Idle entered
 * at Start. States hand control back through PlayAi, which walks a fixed four-step cycle, and they
 * schedule their steps on gameTimer. Each state instance is created once here, so any fields it
 * holds carry over between visits. Hit applies damage and switches to Die at zero hp, while
 * CreateThunder and CreateSunBullet spawn the projectiles the magic states ask for.
 */
using DG.Tweening;
using UnityEngine;

public class WuYaoWang : EnemyBase
{
    public StateMachine<WuYaoWang, WuYaoWangType> machine;

    /// <summary>
    /// Starts at -1 so that the first PlayAi call picks step 0.
    /// </summary>
    private int attackIndex = -1;
    protected override void Awake()
    {
        base.Awake();
        machine = new StateMachine<WuYaoWang, WuYaoWangType>(this);
        machine.AddState(WuYaoWangType.Idle, new WuYaoWang_Idle());
        machine.AddState(WuYaoWangType.MoveForard, new WuYaoWang_MoveForward());
        machine.AddState(WuYaoWangType.MoveBack, new WuYaoWang_MoveBack());
        machine.AddState(WuYaoWangType.Die, new WuYaoWang_Die());
        machine.AddState(WuYaoWangType.Attack, new WuYaoWang_Attack());
        machine.AddState(WuYaoWangType.Magic_Attack_1, new WuYaoWang_Magic_Attack_1());
        machine.AddState(WuYaoWangType.Magic_Attack_2, new WuYaoWang_Magic_Attack_2());
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(WuYaoWangType.Idle);
    }

    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    public override void Hit(object args)
    {
        // Damage is ignored once dying and while the move_b animation plays, which MoveBack and
        // Magic_Attack_1 use while fading out.
        if (machine.Current is WuYaoWang_Die || ani.GetCurrentAnimatorStateInfo(0).IsName("move_b")) { return; }
        // The argument's text must parse as an int, such as 15 or "15"; anything else makes
        // int.Parse throw.
        CurHp -= int.Parse(args.ToString());
        if (CurHp <= 0f)
        {
            CurHp = 0f;
        }
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
        base.Hit(args);
        if (CurHp == 0)
        {
            // gameTimer.Break runs before Die is entered, so Die's own timer registration happens
            // after the break.
            gameTimer.Break();
            machine.ChangeState(WuYaoWangType.Die);
        }
    }

    public void PlayAi() {
        // The cycle runs MoveForward, MoveBack, Magic_Attack_1, Magic_Attack_2, then back to
        // MoveForward. MoveBack leads into Attack, which chains through three hits via MoveBack
        // before it calls PlayAi again.
        attackIndex++;
        if (attackIndex >= 4)
        {
            attackIndex = 0;
        }

        switch (attackIndex)
        {
            case 0:
                machine.ChangeState(WuYaoWangType.MoveForard);
                break;
            case 1:
                machine.ChangeState(WuYaoWangType.MoveBack);
                break;
            case 2:
                machine.ChangeState(WuYaoWangType.Magic_Attack_1);
                break;
            case 3:
                machine.ChangeState(WuYaoWangType.Magic_Attack_2);
                break;
        }
    }

    public void CreateThunder() {
        int thunderCount = 5;

        // Takes the boss's horizontal screen position at the vertical middle of the view, with z
        // flattened to 0 afterwards.
        Vector2 tempVector2 = Camera.main.WorldToViewportPoint(transform.position);
        tempVector2.y = 0.5f;
        Vector3 tempPos = Camera.main.ViewportToWorldPoint(tempVector2);
        tempPos.z = 0;

        bool _isRight = IsRight();

        for (int i = 0; i < thunderCount; i++)
        {
            // Strikes fire 0.35 s apart, at 0, 0.35, 0.7, 1.05 and 1.4 s. All five callbacks share
            // the captured tempPos, so each lands 3.5 units beyond the last: x, x+3.5 and so on up
            // to x+14 when facing right. The direction is fixed when CreateThunder is called.
            gameTimer.Register(i * 0.35f, () => {
                var thunder = SimpleFactory.CreateModel<Thunder>("thunder");
                thunder.transform.position = tempPos;

                if (_isRight)
                {
                    tempPos.x += 3.5f;
                }
                else {
                    tempPos.x -= 3.5f;
                }


            });
        }
    }

    public void CreateSunBullet() {
        PlaySound("Sounds/fireball", false);
        var bullet = SimpleFactory.CreateModel<BulletBase>("sunBullet");
        bullet.transform.position = attackTf.position;
        Vector3 dir = Vector3.zero;
        // The bullet flies horizontally in the direction the sprite faces, taken from the sign of
        // localScale.x.
        dir.x = Mathf.Sign(transform.localScale.x);
        dir.y = 0;
        bullet.dir = dir;
        bullet.MoveSpeed = 15;
    }
}
