/*
 * Charge state: RenMa plays "run" and calls Move(10) every frame for a random 1.2 to 2.5 s before
 * PlayAi picks the next state.
 */
using UnityEngine;
using DG.Tweening;

public class RenMa_Run : StateBase<RenMa>
{
    public override void Enter(RenMa target)
    {
        base.Enter(target);
        target.ani.Play("run");
        target.gameTimer.Register(Random.Range(1.2f, 2.5f), () => { target.PlayAi(); });
    }

    public override void Execute(RenMa target)
    {
        base.Execute(target);
        // Unlike Walk, it does not turn toward the player during the run.
        target.Move(10);
    }
}
