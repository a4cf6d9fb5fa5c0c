/*
 * First heavy slash. Faces the player, then at 0.24 plays a sound, checks a 1.4 by 2 area, pushes
 * forward with 15 and releases a straight JianQi. Moves to Strong_Attack2 at 1.2. The screen-width
 * clamp each frame keeps the push inside the screen horizontally.
 */
using UnityEngine;

public class JijiaJianShi_StrongAttack1 : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.LookAtPlayer();
        target.ani.Play("strong_attack1");
        target.gameTimer.Register(0.24f, () => 
        {
            target.PlaySound("Sounds/attack1", false);
            target.CheckAttack(new Vector2(1.4f, 2));
            target.AddForceForward(15);
            target.CreateJianQi();
        });
        target.gameTimer.Register(1.2f, () => 
        {
            target.machine.ChangeState(JiJiaJianShiType.Strong_Attack2);
        });
    }

    public override void Execute(JiJiaJianShi target)
    {
        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
}
