/*
 * Throws one projectile toward the facing side at 0.2. At 0.533 it returns to Idle, or at half HP
 * or below chains into another throw or the combo.
 */
using UnityEngine;

public class JiQiFuWang_Throw : StateBase<JiQiFuWang>
{
    public override void Enter(JiQiFuWang target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("throw", 0, 0);
        target.gameTimer.Register(0.2f, () =>
        {
            var bullet = target.CreateBullet<ShiTouRen_Bullet>("shitou_bullet", target.attackTf.position, "Sounds/slimeball");
            //方向朝向玩家
            Vector3 dir = Vector3.zero;
            // The sign of localScale.x gives ±1, so the projectile flies horizontally to the
            // facing side.
            dir.x = Mathf.Sign(target.transform.localScale.x);
            dir.y = 0;
            bullet.Init(dir);
        });
        target.gameTimer.Register(0.533f, () =>
        {
            if (target.CurHp <= target.MaxHp * 0.5f)
            {
                // Random.Range(0, 7) gives 0 to 6, so 0 to 2 repeats Throw with a 3-in-7 chance
                // and Combo is chosen otherwise.
                if (Random.Range(0, 7) <= 2)
                {
                    target.machine.ChangeState(JiQiFuWangType.Throw);
                }
                else
                {
                    target.machine.ChangeState(JiQiFuWangType.Combo);
                }

                return;
            }

            target.machine.ChangeState(JiQiFuWangType.Idle);
        });
    }
}
