/*
 * Strong slash: a forward push at 0.24, then at 0.4 a 1.4 by 2 hit check and a CreateJianQi
 * projectile, then Idle at 0.8.
 */
using UnityEngine;

public class JijiaJianShi_StrongAttack3 : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.ani.Play("strong_attack3");
        target.gameTimer.Register(0.24f, () =>
        {
            target.AddForceForward(15f);
        });

        target.gameTimer.Register(0.4f, () =>
        {
            target.PlaySound("Sounds/attack1");
            target.CheckAttack(new Vector2(1.4f, 2.0f));
            target.CreateJianQi();
        });

        target.gameTimer.Register(0.8f, () =>
        {
            target.machine.ChangeState(JiJiaJianShiType.Idle);
        });
    }

    public override void Execute(JiJiaJianShi target)
    {
        // Clamped every frame so the forward push cannot leave the screen.
        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
}
