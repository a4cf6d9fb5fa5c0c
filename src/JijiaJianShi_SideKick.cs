/*
 * Kick after the backstep. At 0.33 it checks a 1.4 by 2 area and launches a round projectile with
 * wave amplitude 5, then returns to DoAi at 1.1.
 */
using UnityEngine;

public class JijiaJianShi_SideKick : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.ani.Play("side_kick");
        target.PlaySound("Sounds/foom", false);
        target.gameTimer.Register(0.33f, () => 
        {
            target.CheckAttack(new Vector2(1.4f, 2));
            target.CreateJianQiRound(5);
        });
        target.gameTimer.Register(1.1f, () => 
        {
            target.DoAi();
        });
    }

}
