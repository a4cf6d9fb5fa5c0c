/*
 * Jumping strike: plays sprint_strong_attack, adds an upward impulse of 40 at 0.05, then returns
 * to Idle at 0.6.
 */
using UnityEngine;

public class JijiaJianShi_SprintStrongAttack : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.ani.Play("sprint_strong_attack");
        target.gameTimer.Register(0.6f, () => 
        {
            target.machine.ChangeState(JiJiaJianShiType.Idle);
        });
        target.gameTimer.Register(0.05f, () => 
        {
            target.body.AddForce(Vector3.up * 40, ForceMode2D.Impulse);
        });
    }
}
