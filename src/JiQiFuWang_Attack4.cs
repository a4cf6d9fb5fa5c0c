/*
 * Jump attack: leaps to the player's current x, then on landing checks a hit, shakes the camera
 * and plays a sound. At half HP or below it also fires five fireballs.
 */
using UnityEngine;
using DG.Tweening;

public class JiQiFuWang_Attack4 : StateBase<JiQiFuWang>
{
    public override void Enter(JiQiFuWang target)
    {
        base.Enter(target);

        target.LookAtPlayer();
        target.ani.Play("attack4", 0, 0);
        Vector3 targetPos = Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.position;
        // Keeps the boss's own height, so the jump travels only horizontally to the player's x.
        targetPos.y = target.transform.position.y;
        // DOTween jump with height 2, one bounce and a 0.35 duration after a 0.1 delay, so landing
        // comes about 0.45 after entry. The landing effects run in onComplete.
        target.transform.DOJump(targetPos, 2f, 1, 0.35f).SetDelay(0.1f).onComplete = () =>
        {
            target.AttackCheck(target, target.attackTf.position, new Vector2(2.5f, 1.5f), Defines.PlayerMask);
            //二阶段多发子弹
            if (target.CurHp <= target.MaxHp * 0.5f)
            {
                target.CreateFireBullet(Vector3.up);
                target.CreateFireBullet(Vector3.left);
                target.CreateFireBullet(Vector3.right);
                target.CreateFireBullet((Vector3.right + Vector3.up).normalized);
                target.CreateFireBullet((Vector3.left + Vector3.up).normalized);
            }
            target.ShakeCamera();
            target.PlaySound("Sounds/explode");
        };
        // Idle is entered at 1 whether or not the tween has finished.
        target.gameTimer.Register(1f, () =>
        {
            target.machine.ChangeState(JiQiFuWangType.Idle);
        });
    }
}
