/*
 * Pause between attacks: velocity is zeroed, the turtle faces the player, and ChangeAttack picks
 * the next attack after 1.25 s.
 */
using UnityEngine;
using DG.Tweening;

public class WuGui_Idle : StateBase<WuGui>
{
    public override void Enter(WuGui target)
    {
        base.Enter(target);
        target.ani.Play("Idle");
        target.LookAtPlayer();
        target.body.velocity = Vector2.zero;
        target.gameTimer.Register(1.25f, () => { target.ChangeAttack();});
    }
}
