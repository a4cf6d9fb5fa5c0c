/*
 * Roar state: at 0.8 s it raises rows of earth walls on the ground line y = -4.9 on both sides of
 * the boss, then returns to PlayAi at 1.5 s.
 */
using UnityEngine;
using DG.Tweening;

public class RenMa_Warscream : StateBase<RenMa>
{
    public override void Enter(RenMa target)
    {
        base.Enter(target);
        target.ani.Play("warscream");
        target.gameTimer.Register(0.8f, () => {
            Vector3 pos = new Vector3(target.transform.position.x, -4.9f, 0);
            for(int i = 0; i < 5; i++)
            {
                // Up to five walls go right from the boss's own x, stopping past x = 8. The left
                // row starts one unit further left and stops past x = -7. For example, a boss at x
                // = 6 gives walls at 6, 7, 8 and at 5, 4, 3, 2, 1.
                if(pos.x > 8) break;
                target.CreateBullet<EarthWallBullet>("earthWall", pos, "Sounds/drop");
                pos.x += 1;
            }

            pos.x = target.transform.position.x - 1;
            for(int i = 0; i < 5; i++)
            {
                if(pos.x < -7) break;
                target.CreateBullet<EarthWallBullet>("earthWall", pos, "Sounds/drop");
                pos.x -= 1;
            }

        });
        target.gameTimer.Register(1.5f, () => { target.PlayAi();});
    }
}
