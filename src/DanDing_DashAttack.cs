/*
 * Lunging stab state: after a 0.2 wind-up DanDing lunges with an impulse of 30 and checks a thin 1
 * by 0.1 box at attack2 every frame until 0.7, then returns to Idle at 1.5.
 */
using UnityEngine;

public class DanDing_DashAttack : StateBase<DanDing>
{
    private bool isCheckAttack;
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        // The flag is a field of the state object, so it is cleared on each entry to keep an
        // earlier lunge's window from carrying over.
        isCheckAttack = false;
        target.ani.Play("lungingStab");

        target.gameTimer.Register(0.2f, () => {
            isCheckAttack = true;
            target.PlaySound("Sounds/foom");
            target.AddForce(30, 0.5f);
        });
        target.gameTimer.Register(0.7f, () => {
            isCheckAttack = false;
        });
        target.gameTimer.Register(1.5f, () => {
            target.machine.ChangeState(DanDingType.Idle);
        });
    }

    public override void Execute(DanDing target)
    {
        base.Execute(target);

        // The check runs each frame, but only inside the 0.2 to 0.7 window that the timer
        // callbacks open and close.
        if(isCheckAttack)
        target.AttackCheck(target,target.attack2.position,new Vector2(1,0.1f),Defines.PlayerMask);
    }
}
