/*
 * Lunging follow-up. The boss faces the player, and while isMove is true it calls Move(20) and
 * checks a 0.5 box at attack2 every frame. The lunge stops at 0.38 and the state returns to Idle
 * at 0.45.
 */
using UnityEngine;

public class GongFuMao_Attack_2 : StateBase<GongFuMao>
{ 
    Vector2 attackSize;
    public GongFuMao_Attack_2()
    {
        attackSize = new Vector2(0.5f, 0.5f);
    }

    private bool isMove;
    public override void Enter(GongFuMao target)
    {
        base.Enter(target);
        isMove = true;
        target.LookAtPlayer();
        target.ani.Play("attack_h"); 
        target.PlaySound("Sounds/foom", false);
        target.gameTimer.Register(0.38f, () => 
        {
            isMove = false;
        });

        target.gameTimer.Register(0.45f, () => 
        {
            target.machine.ChangeState(GongFuMaoType.Idle);
        });
    }

    public override void Execute(GongFuMao target)
    {
        if (isMove)
        {
            target.Move(20); 
            target.AttackCheck(target, target.attack2Tf.position, attackSize, Defines.PlayerMask);
        }
        // Clamping runs every frame, including the 0.07 after the lunge stops.
        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
}
