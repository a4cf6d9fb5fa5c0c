/*
 * Accelerating walk. Speed starts at 0 on entry and rises by 10 per second up to a cap of 3. Once
 * at least 2 seconds have passed, the state attacks when the player is within 1.5.
 */
using UnityEngine;

public class NiuTou_Move : StateBase<NiutTou>
{
    private float maxSpeed;
    private float moveTime;
    public override void Enter(NiutTou target)
    {
        target.ani.Play("move");
        maxSpeed = 3f;
        moveTime = 2f;
        //设置初速度=0
        target.MoveSpeed = 0f;
    }

    public override void Execute(NiutTou target)
    {
        // From 0, the cap of 3 is reached after about 0.3 seconds of frames.
        target.MoveSpeed += Time.deltaTime * 10f;
        //加速度到达最大时速度
        if (target.MoveSpeed >= maxSpeed)
        {
            target.MoveSpeed = maxSpeed;
        }

        target.Move();
        moveTime -= Time.deltaTime;
        // Both conditions must hold, so an early or distant player only keeps the boss walking.
        // NiutTou flips it on wall contact during this state.
        if (moveTime <= 0 && target.GetDistancePlayer() <= 1.5f)
        {
            target.machine.ChangeState(NiuTouType.Attack);
        }
    }

    public override void Exit(NiutTou target)
    {

    }
}
