/*
 * Faces the player, idles for 1.25, then picks MoveForward or MoveBack.
 */
using UnityEngine;

public class JiaChong_Idle : StateBase<JiaChong>
{
    public override void Enter(JiaChong target)
    {
        target.LookAtPlayer();
        target.ani.Play("idle");
        target.gameTimer.Register(1.25f, () =>
        {
            // The int overload of Random.Range excludes its upper bound, so this returns 0 or 1
            // for even odds.
            if (Random.Range(0, 2) == 0)
            {
                target.machine.ChangeState(JiaChongType.MoveForward);
            }
            else
            {
                target.machine.ChangeState(JiaChongType.MoveBack);
            }
        });
    }

    public override void Execute(JiaChong target)
    {

    }

    public override void Exit(JiaChong target)
    {
    }
}
