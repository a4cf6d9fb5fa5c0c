/*
 * Dive attack. After 0.3 the boss faces the player and restarts attack_down; 0.35 later it tweens
 * toward a point just above the player. On arrival it plays an explosion, shakes the camera,
 * checks a 0.7 box at attack3Tf and turns on gravity. Execute ends the state on landing.
 */
using DG.Tweening;
using UnityEngine;

public class GeDouWang_AttackDown : StateBase<GeDouWang>
{
    public override void Enter(GeDouWang target)
    {
        base.Enter(target);

        target.gameTimer.Register(0.3f, () => {
            target.LookAtPlayer();
            // Play with layer 0 and time 0 restarts the clip even when it is already playing.
            target.ani.Play("attack_down",0,0);

            target.gameTimer.Register(0.35f, () => {
                Vector3 tarPos = target.GetPlayerPos() + Vector3.up * 0.8f;
                // The target is capped at 1 above the boss: a boss at y 2 and a player at y 3 give
                // 3.8, which is capped to 3.
                if (tarPos.y > target.transform.position.y)
                {
                    tarPos.y = target.transform.position.y + 1;
                }
                // Duration is distance over 20.5, a constant speed: 10.25 units take 0.5, plus the
                // 0.1 delay before the tween starts.
                float time = Vector3.Distance(tarPos, target.transform.position) / 20.5f;
                target.transform.DOMove(tarPos, time).SetDelay(0.1f).onComplete=()=> {
                    target.PlaySound("Sounds/explode");
                    target.ShakeCamera();
                    target.AttackCheck(target,target.attack3Tf.position,new Vector2(0.7f,0.7f),Defines.PlayerMask);
                    target.body.gravityScale = 15;
                };
            });
        });
    }

    public override void Execute(GeDouWang target)
    {
        // Checked from the first frame, so the state expects to start airborne; once grounded, it
        // zeros gravity scale and switches to Idle.
        if(target.IsGround())
        {
            target.body.gravityScale = 0;
            target.machine.ChangeState(GeDouWangType.Idle);
        }
    }
}
