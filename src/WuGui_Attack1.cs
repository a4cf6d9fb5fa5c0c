/*
 * Fire attack: 1 s of "AttackStart", then 0.833 s of "AttackEnd", then "Attack_A" with a sound.
 * 0.097 s after that come a 3 by 2 hit box at attack2Tf and a fireball volley, and the boss
 * returns to Idle 0.683 s after Attack_A began.
 */
using UnityEngine;
using DG.Tweening;

public class WuGui_Attack1 : StateBase<WuGui>
{
    public override void Enter(WuGui target)
    {
        base.Enter(target);
        target.ani.Play("AttackStart");
        target.gameTimer.Register(1, () => {
            target.ani.Play("AttackEnd");

            target.gameTimer.Register(0.833f, () => {
                target.ani.Play("Attack_A");
                target.PlaySound("Sounds/attack2");
                target.gameTimer.Register(0.097f, () => {
                    target.AttackCheck(target, target.attack2Tf.position, new Vector2(3, 2), Defines.PlayerMask);
                    target.CreateFireBullet();
                });
                target.gameTimer.Register(0.683f, () => { target.machine.ChangeState(WuGuiType.Idle);});
            });
        });
    }
}
