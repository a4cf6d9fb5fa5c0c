/*
 * Opening state that faces the player, idles, and starts the attack cycle through PlayAi after 1.2
 * s.
 */
using UnityEngine;

public class WuYaoWang_Idle : StateBase<WuYaoWang>
{
    public override void Enter(WuYaoWang target)
    {
        target.LookAtPlayer();
        target.ani.Play("idle");
        target.gameTimer.Register(1.2f, () => {
            target.PlayAi();
        });
    }
}
