/*
 * Death state: plays die, then calls OnDieCallBack after 1 second.
 */
using UnityEngine;

public class GongFuMao_Die : StateBase<GongFuMao>
{
    public override void Enter(GongFuMao target)
    {
        base.Enter(target);
        target.ani.Play("die");
        target.gameTimer.Register(1f, () => 
        {
            target.OnDieCallBack();
        });
    }
}
