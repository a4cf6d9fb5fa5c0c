/*
 * Retreats to a screen edge, then attacks. Enter measures the walk to that edge and schedules
 * Attack1 for when it should arrive. Execute translates away from the IsRight direction each
 * frame, clamped to the screen.
 */
using UnityEngine;

public class JiaChong_MoveBack : StateBase<JiaChong>
{
    Vector2 endScreenPos;
    public override void Enter(JiaChong target)
    {
        target.LookAtPlayer();
        endScreenPos = Camera.main.WorldToViewportPoint(target.transform.position);
        // When IsRight is true the target is viewport x 0, the left edge; otherwise it is x 1, the
        // right edge.
        if (target.IsRight())
        {
            endScreenPos.x = 0f;
        }
        else
        {
            endScreenPos.x = 1f;
        }
        Vector3 endWorldPos = Camera.main.ViewportToWorldPoint(endScreenPos);

        float dis = Mathf.Abs(endWorldPos.x - target.transform.position.x);
        // Travel time is distance divided by speed; an 8-unit walk at MoveSpeed 4 gives Attack1
        // after 2.
        float time = dis / target.MoveSpeed;
        target.gameTimer.Register(time, () =>
        {
            target.machine.ChangeState(JiaChongType.Attack1);
        });
    }
    public override void Execute(JiaChong target)
    {
        Vector3 normal = target.IsRight() ? Vector3.right : Vector3.left;
        target.transform.Translate(-Time.deltaTime * normal * target.MoveSpeed);
        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
    public override void Exit(JiaChong target)
    {
    }
}
