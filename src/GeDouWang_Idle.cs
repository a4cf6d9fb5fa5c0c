/*
 * Resting state for GeDouWang: stops the body, faces the player, plays idle on ground or fly in
 * the air, then calls PlayAi after 1.2.
 */
using UnityEngine;

public class GeDouWang_Idle : StateBase<GeDouWang>
{
    public override void Enter(GeDouWang target)
    {
        target.body.velocity = Vector2.zero;
        target.LookAtPlayer();
        if (target.IsGround())
        {
            target.ani.Play("idle");
        }
        else
        {
            target.ani.Play("fly");
        }
        target.gameTimer.Register(1.2f, () => {
            target.PlayAi();
        });
    }
}
