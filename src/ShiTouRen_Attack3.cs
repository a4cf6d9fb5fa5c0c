/*
 * Beam phase. The boss slides vertically to the player's height over 0.8 s, waits 1 s, and fires a
 * line beam with its sound 0.5 s later. One second after that it either fires a second beam (below
 * half health) and idles 1 s later, or goes straight back to Idle.
 */
using UnityEngine;
using DG.Tweening;

public class ShiTouRen_Attack3 : StateBase<ShiTouRen>
{
    public override void Enter(ShiTouRen target)
    {
        base.Enter(target);
        target.ani.Play("idle");
        Vector3 playerPos = target.GetPlayerPos();
        // Keeping its own x means only height changes, lining the horizontal beam up with where
        // the player stood at Enter.
        playerPos.x = target.transform.position.x;
        target.transform.DOMove(playerPos, 0.8f).onComplete = () => {
            target.gameTimer.Register(1, () => {
                target.LookAtPlayer();
                target.ani.Play("attack3");
                target.CreateLineBullet();
                target.gameTimer.Register(0.5f, () => { target.PlaySound("Sounds/laserBlast"); });
                target.gameTimer.Register(1, () => {
                    if(target.CurHp < target.MaxHp / 2f)
                    {
                        target.LookAtPlayer();
                        target.ani.Play("attack3");
                        target.CreateLineBullet();
                        target.gameTimer.Register(0.5f, () =>  { target.PlaySound("Sounds/laserBlast"); });
                        target.gameTimer.Register(1, () => { target.machine.ChangeState(ShiTouRenType.Idle);});
                    }
                    else
                    {
                        target.machine.ChangeState(ShiTouRenType.Idle);
                    }
                });
            });
        };
    }
}
