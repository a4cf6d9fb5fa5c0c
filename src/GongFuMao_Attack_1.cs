/*
 * Opening melee hit. Plays attack_1 with a sound, checks a 0.5 by 0.5 box at attack2 against the
 * player mask at 0.3, then chains into Attack_2 at 0.75.
 */
using UnityEngine;

public class GongFuMao_Attack_1 : StateBase<GongFuMao>
{
    public override void Enter(GongFuMao target)
    {
        base.Enter(target);
        target.ani.Play("attack_1"); 
        target.PlaySound("Sounds/foom", false);
        target.gameTimer.Register(0.3f, () => 
        {
            target.AttackCheck(target, target.attack2Tf.position, new Vector2(0.5f, 0.5f), Defines.PlayerMask);
        });

        target.gameTimer.Register(0.75f, () => 
        {
            target.machine.ChangeState(GongFuMaoType.Attack_2);
        });
    }

    public override void Execute(GongFuMao target)
    {
        base.Execute(target); 
    }
}
