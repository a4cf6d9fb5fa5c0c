/*
 * Forward roll. For 0.32 each frame calls Move with its default speed, clamped to the screen
 * width, then goes to Sprint_Light_Attack. Hit ignores damage meanwhile.
 */
using UnityEngine;

public class JijiaJianShi_RollForward : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.ani.Play("roll_forward");
        target.PlaySound("Sounds/dash", false);
        target.gameTimer.Register(0.32f, () =>
        {
            target.machine.ChangeState(JiJiaJianShiType.Sprint_Light_Attack);
        });
    }

    public override void Execute(JiJiaJianShi target)
    {
        target.Move();
        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
}
