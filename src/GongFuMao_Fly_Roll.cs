/*
 * Bouncing roll attack. After a 0.5 wind-up it fixes a 45 degree direction toward the player's
 * side and upward. Every frame it then moves at 15.5, clamps to the screen, reverses the axis the
 * clamp reports at an edge, bounces up on landing, and checks a 0.5 box at attack2. It returns to
 * Idle at 4 seconds.
 */
using UnityEngine;

public class GongFuMao_Fly_Roll : StateBase<GongFuMao>
{
    private bool isMove;
    Vector3 moveDir;
    Vector3 viewPos;
    Vector2 attackSize;
    public GongFuMao_Fly_Roll()
    {
        attackSize = new Vector2(0.5f, 0.5f);
    }
    public override void Enter(GongFuMao target)
    {
        base.Enter(target);
        // Reset on each Enter so movement waits for the wind-up callback.
        isMove = false;
        target.gameTimer.Register(0.5f, () => 
        {
            moveDir = target.GetPlayerDir();
            // Only the sign of the player direction is kept. A player on the left gives (-1, 1).
            // Mathf.Sign returns 1 for 0, so an aligned player sends it right.
            moveDir.x = Mathf.Sign(moveDir.x);
            moveDir.y = 1;
            target.LookAtPlayer();
            target.ani.Play("attack_fly_roll");
            isMove = true;
        });
        target.gameTimer.Register(4, () => 
        {
            target.machine.ChangeState(GongFuMaoType.Idle);
        });
    }

    public override void Execute(GongFuMao target)
    {
        base.Execute(target);
        if (isMove)
        {
            target.Move(moveDir, 15.5f);
            target.transform.position = Common.LimitPosToScreen(target.transform, out viewPos);
            if (viewPos.x == 0)
            {
                // 碰到左边屏幕
                moveDir.x = 1;
            }
            else if (viewPos.x == 1)
            {
                moveDir.x = -1;
            }

            if (viewPos.y == 0)
            {
                // 碰到下边屏幕
                moveDir.y = 1;

            }
            else if (viewPos.y == 1)
            {
                moveDir.y = -1;

            }

            if (target.IsGround())
            {
                // 碰到下面落地
                target.PlaySound("Sounds/drop", false);
                moveDir.y = 1;
            }
            target.AttackCheck(target, target.attack2Tf.position, attackSize, Defines.PlayerMask);
        }
    }
}
