/*
 * Approach state. Each frame RenMa turns to the player and moves at speed 3, ending after 0.5 s or
 * as soon as it is within 1 unit of the player horizontally.
 */
using UnityEngine;
using DG.Tweening;

public class RenMa_Walk : StateBase<RenMa>
{
    public override void Enter(RenMa target)
    {
        base.Enter(target);
        target.ani.Play("walk");
        target.gameTimer.Register(0.5f, () => { target.PlayAi();});
    }

    public override void Execute(RenMa target)
    {
        base.Execute(target);
        target.LookAtPlayer();
        target.Move(3);
        if(target.GetDistancePlayer_X() <= 1)
        {
            // Break on the shared gameTimer comes before PlayAi, while the 0.5 s callback from
            // Enter is still pending.
            target.gameTimer.Break();
            target.PlayAi();
        }
    }
}
