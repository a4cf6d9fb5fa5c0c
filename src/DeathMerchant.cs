/*
 * Applies parsed hit damage clamped at zero, then base hit feedback; at zero it halts timers,
 * plays die and self-destroys after 1.5 seconds.
 */
using UnityEngine;

public class DeathMerchant:NpcEnemy
{
    public override void Hit(object args)
    {
        if (CurHp<=0)
        {
            return;
        }
        CurHp-=int.Parse(args.ToString());
        if (CurHp <= 0)
        {
            CurHp = 0;
        }
        base.Hit(args);

        if (CurHp==0)
        {
            gameTimer.Break();
            ani.Play("die");
            Object.Destroy(gameObject, 1.5f);
        }
    }
}
