/*
 * The boss's states, each chaining to the next with delayed callbacks on its game timer. Null
 * waits for the first hit, then Attack1 runs two hit checks and leads to Attack2, which also fires
 * a circle bullet and goes to Move after Magic, otherwise to Idle. Idle leads to Magic, Magic
 * randomly to Attack2 or Move, and Move to Attack1. Die drops a reward box.
 */
using UnityEngine;

public class WuYa_Attack1:StateBase<WuYa>
{
    public override void Enter(WuYa target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("attack1");
        // Two hits land at 0.245 s and 0.56 s in a 0.7 by 1 box at attackTf against the player
        // mask.
        target.gameTimer.Register(0.245f, () =>
        {
            target.PlaySound("Sounds/attack1", false);
            target.AttackCheck(target, target.attackTf.position, new Vector2(0.7f, 1), Defines.PlayerMask);
        });
        target.gameTimer.Register(0.56f, () =>
        {
            target.PlaySound("Sounds/attack1", false);
            target.AttackCheck(target, target.attackTf.position, new Vector2(0.7f, 1), Defines.PlayerMask);
        });
        target.gameTimer.Register(1.2f, () =>
        {
            target.machine.ChangeState(WuYaType.Attack2);
        });
    }
}

public class WuYa_Attack2:StateBase<WuYa>
{
    public override void Enter(WuYa target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("attack2");
        target.gameTimer.Register(0.35f, () =>
        {
            target.PlaySound("Sounds/attack1", false);
            target.AttackCheck(target, target.attackTf.position, new Vector2(0.7f, 1), Defines.PlayerMask);
            var model = SimpleFactory.CreateModel<JiJiaJianShiBullet>("circleBullet");
            // The bullet heads the way the boss faces, taken from the sign of its x scale, and
            // carries its Attack.
            model.Init((int)Mathf.Sign(target.transform.localScale.x));
            model.transform.position = target.transform.position;
            model.Attack = target.Attack;
        });
        target.gameTimer.Register(1.3f, () =>
        {
            // Attack2 is reached from Attack1 or from Magic; after Magic the boss chases, after
            // Attack1 it rests.
            if (target.machine.Previous is WuYa_Magic)
            {
                target.machine.ChangeState(WuYaType.Move);
            }
            else
            {
                target.machine.ChangeState(WuYaType.Idle); 
            }
        });
    }
}

public class WuYa_Die : StateBase<WuYa>
{
    public override void Enter(WuYa target)
    {
        base.Enter(target);
        target.ani.Play("die");
        string str = SingleBase<GameConfig>.Instance.getNpcById(target.Id)["ReWard"];
        NpcTreasureBox box = SimpleFactory.CreateModel<NpcTreasureBox>("baoxiang2");
        // The box appears 5 units above the body and is keyed to this boss id, so once-only
        // rewards are tracked per boss.
        box.transform.position=target.transform.position+Vector3.up*5;
        box.InitReWard(target.Id, str);
    }
}

public class WuYa_Idle:StateBase<WuYa>
{
    public override void Enter(WuYa target)
    {
        base.Enter(target);
        target.ani.Play("idle");
        target.gameTimer.Register(1.5f, () =>
        {
            target.machine.ChangeState(WuYaType.Magic);
        });
    }
}

public class WuYa_Magic:StateBase<WuYa>
{
    public override void Enter(WuYa target)
    {
        base.Enter(target);
        target.ani.Play("magic");
        // At 0.8 s the lightning sound plays and a Mask post effect is initialised on the player's
        // body.
        target.gameTimer.Register(0.8f, () =>
        {
            target.PlaySound("Sounds/hitlightning", false);
            (Singleton<GameFacade>.Instance.PostEffectManager.AddPostEffect(PostEffectType.Mask) as Mask).Init(Singleton<GameFacade>.Instance.PlayerManager.pCtl.bodyTf,0.2f,2);
        });
        target.gameTimer.Register(1.9F, () =>
        {
            // Random.Range(0,2) yields 0 or 1, a fair coin between Attack2 and Move.
            if (Random.Range(0,2)==0)
            {
                target.machine.ChangeState(WuYaType.Attack2);
            }
            else
            {
                target.machine.ChangeState(WuYaType.Move);
            }
        });
    }
}

public class WuYa_Move:StateBase<WuYa>
{
    /// <summary>
    /// lookTime starts at 0 and keeps its leftover value across entries, so the first update faces
    /// the player, and after that it does so every 0.2 s.
    /// </summary>
    private float lookTime;
    private float moveTime = 1.5f; //移动倒数时间

    public override void Enter(WuYa target)
    {
        base.Enter(target);
        target.ani.Play("move");
        moveTime = 1.5f;
    }

    public override void Execute(WuYa target)
    {
        base.Execute(target);
        lookTime-=Time.deltaTime;
        moveTime-=Time.deltaTime;
        if (lookTime<=0)
        {
            target.LookAtPlayer();
            lookTime = 0.2f;
        }
        target.Move();
        // Closing within 1 unit on x ends the move early; otherwise Attack1 follows once the 1.5 s
        // timer runs out.
        if (target.GetDistancePlayer_X()<1)
        {
            target.machine.ChangeState(WuYaType.Attack1);
        }
        else
        {
            if (moveTime<=0)
            {
                target.machine.ChangeState(WuYaType.Attack1);
            }
        }
    }
}

public class WuYa_Null : StateBase<WuYa>
{
    public override void Execute(WuYa target)
    {
        base.Execute(target);
        if (target.BeAttack)
        {
            target.machine.ChangeState(WuYaType.Attack1);
        }
    }
}
