/*
 * Double strike for RenMa. After facing the player and playing "attack3", it runs the same 2 by
 * 0.5 box hit check at attackTf, with a sound, at 0.56 s and again at 1.22 s. It then returns to
 * PlayAi at 1.5 s.
 */
using UnityEngine;
using DG.Tweening;

public class RenMa_Attack3 : StateBase<RenMa>
{
    public override void Enter(RenMa target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("attack3");
        target.gameTimer.Register(0.56f, () => {
            target.PlaySound("Sounds/attack1");
            target.AttackCheck(target, target.attackTf.position, new Vector2(2, 0.5f), Defines.PlayerMask);
        });
        target.gameTimer.Register(1.22f, () => {
            target.PlaySound("Sounds/attack1");
            target.AttackCheck(target, target.attackTf.position, new Vector2(2, 0.5f), Defines.PlayerMask);
        });
        target.gameTimer.Register(1.5f, () => { target.PlayAi(); });
    }
}
