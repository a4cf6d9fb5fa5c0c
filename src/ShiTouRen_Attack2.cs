/*
 * Bullet-ring phase. One second after entering, the boss either chases the player around the
 * screen (below half health) or drifts to a point near the world origin and stays there. Either
 * way, a ring of eight rocks is fired every second, and Attack3 follows about 9 s after entering.
 * Enter and Execute share the flags below through fields of this single state instance.
 */
using UnityEngine;
using DG.Tweening;

public class ShiTouRen_Attack2 : StateBase<ShiTouRen>
{
    /// <summary>
    /// isMove drives the bouncing chase in Execute, while isAttack with attackTime drives the 1 s
    /// volley clock. Enter resets these, but moveDir and viewPos keep their values from earlier
    /// visits.
    /// </summary>
    private bool isMove;
    private Vector3 moveDir;
    private Vector3 viewPos;
    private bool isAttack;
    private float attackTime;

    public override void Enter(ShiTouRen target)
    {
        base.Enter(target);
        target.ani.Play("attack2");
        isMove = false;
        isAttack = false;
        attackTime = 0;
        target.gameTimer.Register(1,  () => {
            if(target.CurHp < target.MaxHp / 2f)
            {
                isMove = true;
                target.LookAtPlayer();
                moveDir = target.GetPlayerDir();
                isAttack = true;
                attackTime = 1;
            }
            else
            {
                // Random.insideUnitCircle gives a point within 1 unit of the origin, used here
                // directly as a world position.
                target.transform.DOMove(Random.insideUnitCircle, 1).onComplete = () => {
                    isAttack = true;
                    attackTime = 1;
                    };
            }
            target.gameTimer.Register(8,  () => { target.machine.ChangeState(ShiTouRenType.Attack3); });
        });
    }

    public override void Execute(ShiTouRen target)
    {
        base.Execute(target);
        if(isMove)
        {
            target.Move(moveDir, 4.5f);
            // The position is clamped by Common.LimitPosToScreen. When a reported viewPos
            // component is 0, the matching moveDir component becomes +1, and at 1 it becomes -1,
            // so the chase bounces off the edges.
            target.transform.position = Common.LimitPosToScreen(target.transform, out viewPos);
            if(viewPos.x == 0)
            {
                moveDir.x = 1;
                target.LookAtPlayer();
            }
            else if(viewPos.x == 1)
            {
                moveDir.x = -1;
                target.LookAtPlayer();
            }
            if(viewPos.y == 0) moveDir.y = 1;
            else if(viewPos.y == 1) moveDir.y = -1;
        }
        if(isAttack)
        {
            attackTime -= Time.deltaTime;
            if(attackTime <= 0)
            {
                attackTime = 1;
                // Movement pauses for 0.2 s around each volley.
                isMove = false;
                target.gameTimer.Register(0.2f, () => { isMove = true;});
                target.PlaySound("Sounds/slimeball");
                Vector3 dir = target.GetPlayerDir();
                // Eight directions 45 degrees apart cover a full circle starting from the player
                // direction, so one rock always heads at the player.
                for(int i = 0; i < 8; i++)
                {
                    target.CreateBullet(dir, target.transform.position);
                    dir = Quaternion.Euler(0, 0, 45) * dir;
                }
            }
        }
    }
}
