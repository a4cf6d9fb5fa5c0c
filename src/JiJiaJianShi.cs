/*
 * Boss actor JiJiaJianShi. Awake registers thirteen states, Start enters Idle and faces the
 * player, and Update steps the machine each frame. Idle calls DoAi, which rotates through four
 * openings, and each opening chains through further states (roll into Sprint_Light_Attack,
 * Dash_Back into Side_Kick, Strong_Attack1 into Strong_Attack2). Hit applies damage only outside
 * the dying and rolling states. CreateJianQi and CreateJianQiRound spawn its two projectile kinds.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class JiJiaJianShi : EnemyBase
{
    public StateMachine<JiJiaJianShi, JiJiaJianShiType> machine;

    protected override void Awake()
    {
        base.Awake();

        machine = new StateMachine<JiJiaJianShi, JiJiaJianShiType>(this);
        machine.AddState(JiJiaJianShiType.Charge_Attack, new JijiaJianShi_Charge_Attack());
        machine.AddState(JiJiaJianShiType.Dash_Back, new JijiaJianShi_DashBack());
        machine.AddState(JiJiaJianShiType.Die, new JijiaJianShi_Die());
        machine.AddState(JiJiaJianShiType.Idle, new JijiaJianShi_Idle());
        machine.AddState(JiJiaJianShiType.Roll_Back, new
            JijiaJianShi_RollBack());
        machine.AddState(JiJiaJianShiType.Roll_Forward, new JijiaJianShi_RollForward());
        machine.AddState(JiJiaJianShiType.Side_Kick, new JijiaJianShi_SideKick());
        machine.AddState(JiJiaJianShiType.Sprint_Light_Attack,
            new JijiaJianShi_SprintLightAttack());
        machine.AddState(JiJiaJianShiType.Sprint_Strong_Attack,
            new JijiaJianShi_SprintStrongAttack());
        machine.AddState(JiJiaJianShiType.Strong_Attack1, new
            JijiaJianShi_StrongAttack1());
        machine.AddState(JiJiaJianShiType.Strong_Attack2, new
            JijiaJianShi_StrongAttack2());
        machine.AddState(JiJiaJianShiType.Strong_Attack3, new JijiaJianShi_StrongAttack3());
        machine.AddState(JiJiaJianShiType.Strong_Attack4, new JijiaJianShi_StrongAttack4());
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(JiJiaJianShiType.Idle);
        LookAtPlayer();
    }


    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    public override void Hit(object args)
    {
        // While Roll_Back or Roll_Forward is current, hits are discarded entirely. Die is included
        // so the death transition happens once.
        if (machine.Current is JijiaJianShi_Die || machine.Current is JijiaJianShi_RollBack || machine.Current is JijiaJianShi_RollForward )
        {
            return;
        }

        // Health is clamped at 0, so 30 damage against 10 shows 0 on the boss bar and triggers
        // Die.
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
            machine.ChangeState(JiJiaJianShiType.Die);
        }
    }

    /// <summary>
    /// attackIndex starts at -1, so the first DoAi picks case 0. The order is Charge_Attack, a
    /// roll, Dash_Back, Strong_Attack1, then 0 again.
    /// </summary>
    int attackIndex = -1;
    public void DoAi()
    {
        attackIndex++;
        if (attackIndex >= 4)
        {
            attackIndex = 0;
        } 

        switch (attackIndex)
        {
            case 0:
                machine.ChangeState(JiJiaJianShiType.Charge_Attack);
                break;
            case 1:
                LookAtPlayer();
               // Facing is refreshed first so the distance-based choice applies to the current
               // side. Both roll directions lead into Sprint_Light_Attack.
               if (GetDistancePlayer_X() <= 2)
                {
                    machine.ChangeState(JiJiaJianShiType.Roll_Back);
                } else
                {
                    machine.ChangeState(JiJiaJianShiType.Roll_Forward);
                }
                break;
            case 2:
                machine.ChangeState(JiJiaJianShiType.Dash_Back);
                break;
            case 3:
                machine.ChangeState(JiJiaJianShiType.Strong_Attack1);
                break;
        }
    }

    public void CreateJianQi()
    {
        // Mathf.Sign of the x scale gives 1 or -1. That value becomes the projectile's travel
        // direction and mirrors its sprite. The straight projectile starts at the boss's position
        // and the round one at attackTf.
        var bullet = SimpleFactory.CreateModel<JiJiaJianShiBullet>("circleBullet");
        bullet.Init((int)Mathf.Sign(transform.localScale.x));
        bullet.transform.position = transform.position;
    }

    public void CreateJianQiRound(float r)
    {
        var bullet = SimpleFactory.CreateModel<JiJiaJianShiRoundBullet>("circleBullet");
        bullet.Init((int)Mathf.Sign(transform.localScale.x), r);
        bullet.transform.position = attackTf.position;
    }
}
