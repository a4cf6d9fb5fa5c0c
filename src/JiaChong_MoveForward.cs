/*
 * Advances at a quarter of MoveSpeed. Within 2 units of the player it jumps; within 5 it switches
 * to the head thrust in Attack2.
 */
using UnityEngine;

public class JiaChong_MoveForward : StateBase<JiaChong>
{
    public override void Enter(JiaChong target)
    {
        target.ani.Play("moveforward");

    }

    public override void Execute(JiaChong target)
    {
        target.Move(target.MoveSpeed / 4f);
        // The 2-unit test comes first, so a player at 1.5 triggers Jump rather than Attack2.
        if(target.GetDistancePlayer() <= 2f)
        {
            int nextMove = Random.Range(0, 2);
            target.machine.ChangeState(JiaChongType.Jump);
        }
        else if(target.GetDistancePlayer() <= 5f)
        {
            //靠近一些
            target.machine.ChangeState(JiaChongType.Attack2);
        }
    }

    public override void Exit(JiaChong target)
    {
    }
}
