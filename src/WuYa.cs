/*
 * A boss enemy whose behaviour is a state machine: Awake registers seven states, Start enters
 * Null, and every Update ticks it. Hit does nothing once in Die; otherwise it subtracts damage,
 * clamps at zero and plays the shared hit feedback, and at zero it halts pending timers and
 * switches to Die.
 */
using UnityEngine;

public class WuYa:NpcEnemy
{
    public StateMachine<WuYa, WuYaType> machine;

    protected override void Awake()
    {
        base.Awake();
        machine=new StateMachine<WuYa, WuYaType>(this);
        machine.AddState(WuYaType.Null, new WuYa_Null());
        machine.AddState(WuYaType.Idle, new WuYa_Idle());
        machine.AddState(WuYaType.Move, new WuYa_Move());
        machine.AddState(WuYaType.Attack1, new WuYa_Attack1());
        machine.AddState(WuYaType.Attack2, new WuYa_Attack2());
        machine.AddState(WuYaType.Magic, new WuYa_Magic());
        machine.AddState(WuYaType.Die, new WuYa_Die());
    }

    protected override void Update()
    {
        base.Update();
        machine?.OnUpdate();
    }

    protected override void Start()
    {
        base.Start();
        machine.SetCurrentState(WuYaType.Null);
    }

    public override void Hit(object args)
    {
        if (machine.Current is WuYa_Die)
        {
            return;
        }
        CurHp-=int.Parse(args.ToString());
        if (CurHp <= 0)
        {
            CurHp = 0;
        }
        // base.Hit sets BeAttack, which lets the Null state start the fight.
        base.Hit(args);

        if (CurHp==0)
        {
            gameTimer.Break();
            machine.ChangeState(WuYaType.Die);
        }
    }
}
