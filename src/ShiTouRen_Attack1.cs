/*
 * Reposition and shoot: the boss glides over 1 s to a point beside the player, fires one rock
 * level ahead, and moves on to Attack2 1.5 s after arriving.
 */
using UnityEngine;
using DG.Tweening;

public class ShiTouRen_Attack1 : StateBase<ShiTouRen>
{
    public override void Enter(ShiTouRen target)
    {
        base.Enter(target);
        Vector3 playerPos = target.GetPlayerPos();
        Vector3 pos = target.transform.position;
        pos.y = playerPos.y + 0.5f;
        // The sign of Random.Range(-5, 5) picks the side: -1 for -5..-1 and +1 for 0..4, since
        // Unity's Sign of 0 is 1. Random.Range(3, 5) gives an offset of 3 or 4 units, half a unit
        // above the player.
        pos.x = playerPos.x + Mathf.Sign(Random.Range(-5, 5)) * Random.Range(3, 5);
        target.transform.DOMove(pos, 1).onComplete = () => {
            target.LookAtPlayer();
            // y is zeroed after normalizing, so the rock flies level, and slower than unit speed
            // unless attack2Tf sits level with the center.
            Vector3 dir = (target.attack2Tf.position - target.transform.position).normalized;
            dir.y = 0;
            target.ani.Play("attack1");
            target.gameTimer.Register(0.75f, () => {
                target.PlaySound("Sounds/slimeball");
                target.CreateBullet(dir, target.attack2Tf.position);
            });
            target.gameTimer.Register(1.5f, () => { target.machine.ChangeState(ShiTouRenType.Attack2);});
        };
    }

    public override void Execute(ShiTouRen target)
    {
        base.Execute(target);
    }
}
