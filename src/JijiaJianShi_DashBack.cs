/*
 * Backstep. Faces the player and, each frame until Side_Kick at 0.4, calls Move with a third of
 * MoveSpeed negated (MoveSpeed 6 gives -2), clamped to the screen width.
 */
using UnityEngine;

public class JijiaJianShi_DashBack : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.LookAtPlayer();
        target.ani.Play("dash_back"); 
        target.PlaySound("Sounds/foom", false);
        target.gameTimer.Register(0.4f, () => 
        {
            target.machine.ChangeState(JiJiaJianShiType.Side_Kick);
        });
    }
    public override void Execute(JiJiaJianShi target)
    {
        target.Move(-target.MoveSpeed / 3f);
        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
}
