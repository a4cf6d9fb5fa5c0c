/*
 * Wind attack for RenMa. The boss turns to the player, plays "attack2", spawns a wind bullet 0.5 s
 * in, and hands control back to PlayAi at 1.1 s.
 */
using UnityEngine;
using DG.Tweening;

public class RenMa_Attack2 : StateBase<RenMa>
{
    public override void Enter(RenMa target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("attack2");
        target.gameTimer.Register(0.5f, () => {
            CreateWind(target, 1);
            // Below half health a second wind also goes out behind the boss.
            if(target.CurHp < target.MaxHp / 2f)
            {
                CreateWind(target, -1);
            }
        });
        target.gameTimer.Register(1.1f, () => { target.PlayAi(); });
    }

    private void CreateWind(RenMa target, int dir)
    {
        var wind = target.CreateBullet<WindBullet>("wind", target.attackTf.position, "Sounds/attack1");
        Vector3 tmp = Vector3.zero;
        // The sign of the facing scale times dir gives the travel direction. For example, scale.x
        // -2 with dir -1 gives +1, so a backward wind travels right.
        tmp.x = Mathf.Sign(target.transform.localScale.x) * dir;
        tmp.y = 0;
        wind.transform.localScale = new Vector3(tmp.x, 1, 1);
        wind.dir = tmp;
    }
}
