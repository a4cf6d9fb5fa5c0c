/*
 * Advances with Move every frame, turning to the player every 0.5 s, and calls PlayAi after a
 * random 1.1 to 3.1 s.
 */
using UnityEngine;

public class WuYaoWang_MoveForward : StateBase<WuYaoWang>
{
    private float lookTime = 0.5f;
    public override void Enter(WuYaoWang target)
    {
        target.ani.Play("move_f");
        // Reset on each entry, because the single state instance keeps the value left over from
        // the previous visit.
        lookTime = 0.5f;
        target.gameTimer.Register(Random.Range(1.1f, 3.1f), () => {
            target.PlayAi();
        });
    }

    public override void Execute(WuYaoWang target)
    {
        lookTime -= Time.deltaTime;
        if (lookTime <= 0) {
            lookTime = 0.5f;
            target.LookAtPlayer();
        }
        target.Move();
    }


}
