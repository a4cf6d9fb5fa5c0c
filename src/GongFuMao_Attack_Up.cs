/*
 * Leap attack. Applies an impulse of 15 along (±1, 1), which has a magnitude of about 21.2, toward
 * the side IsRight reports. PlayAi is called after only 0.2.
 */
using UnityEngine;

public class GongFuMao_Attack_Up : StateBase<GongFuMao>
{
    public override void Enter(GongFuMao target)
    {
        base.Enter(target);
        target.ani.Play("attack_up"); 
        target.PlaySound("Sounds/foom", false);
        Vector3 v3 = target.IsRight() ? Vector3.right : Vector3.left;
        v3.y = 1;
        target.body.AddForce(v3 * 15, ForceMode2D.Impulse);
        target.gameTimer.Register(0.2f, () =>
        {
            target.PlayAi();
        });
    }

    public override void Execute(GongFuMao target)
    { 
    }
}
