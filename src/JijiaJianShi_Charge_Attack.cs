/*
 * Charge slash. Faces the player, then at 0.758 plays a sound, checks a 1.4 by 2 area and releases
 * a straight JianQi. Returns to Idle at 1.167.
 */
using UnityEngine;

public class JijiaJianShi_Charge_Attack : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.LookAtPlayer();
        target.ani.Play("charge_attatck");
        target.gameTimer.Register(0.758f, () => 
        {
            target.PlaySound("Sounds/attack1", false);
            target.CheckAttack(new Vector2(1.4f, 2));
            target.CreateJianQi();
        });
        target.gameTimer.Register(1.167f, () => 
        {
            target.machine.ChangeState(JiJiaJianShiType.Idle);
        });
    }
}
