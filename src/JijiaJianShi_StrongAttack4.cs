/*
 * Leaping slam. It faces the player, leaps toward it at 0.27, hits and shakes the camera at 0.44,
 * and returns to Idle at 0.8. Its x is clamped to the screen each frame.
 */
using UnityEngine;

public class JijiaJianShi_StrongAttack4 : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.LookAtPlayer();
        target.ani.Play("strong_attack4");
        target.gameTimer.Register(0.27f, () =>
        {
            Vector3 dir = target.GetPlayerDir();
            // Only the player's side is kept, so the impulse has the same strength at any
            // distance. For a player on the left, dir is (-1, 1) and the impulse is (-30, 30).
            dir.y = 1.0f;
            dir.x = Mathf.Sign(dir.x);
            target.body.AddForce(dir * 30.0f, ForceMode2D.Impulse);
        });
        target.gameTimer.Register(0.44f, () =>
        {
            target.PlaySound("Sounds/attack1");
            target.CheckAttack(new Vector2(1.4f, 2.0f));
            target.ShakeCamera();
        });

        target.gameTimer.Register(0.8f, () =>
        {
            target.machine.ChangeState(JiJiaJianShiType.Idle);
        });
    }
    public override void Execute(JiJiaJianShi target)
    {
        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
}
