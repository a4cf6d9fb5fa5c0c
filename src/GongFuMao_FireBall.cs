/*
 * Fireball volley. Each Enter faces the player and restarts attack_fire from frame 0. At 0.3 the
 * boss recoils with an impulse of 10 opposite its facing and fires a sunBullet along the sign of
 * its x scale at speed 15. At 0.8 it asks for FireBall again or, after the third shot, resets and
 * goes Idle.
 */
using UnityEngine;

public class GongFuMao_FireBall : StateBase<GongFuMao> 
{
    /// <summary>
    /// attackCount belongs to the state instance, so it persists across Enters: 1, 2, 3, and only 3
    /// passes the &gt; 2 check.
    /// </summary>
    int attackCount = 0;
    public override void Enter(GongFuMao target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("attack_fire", 0, 0.0f);
        attackCount++; 
        target.gameTimer.Register(0.3f, () =>
        {
            var v3 = target.IsRight() ? Vector3.right : Vector3.left;
            target.body.AddForce(-v3 * 10, ForceMode2D.Impulse);
            var bullet = target.CreateBullet<BulletBase>("sunBullet", target.attackTf.position, "Sounds/fireball"); 
            var v = Vector3.zero;
            v.x = Mathf.Sign(target.transform.localScale.x);
            v.y = 0;
            bullet.dir = v;
            bullet.Attack = target.Attack;
            bullet.MoveSpeed = 15;
        });

        target.gameTimer.Register(0.8f, () =>
        {
            if (attackCount > 2)
            {
                attackCount = 0;
                target.machine.ChangeState(GongFuMaoType.Idle);
            }
            else
            {
                target.machine.ChangeState(GongFuMaoType.FireBall);
            }
        });
    }

    public override void Execute(GongFuMao target)
    {
        base.Execute(target);

        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
}
