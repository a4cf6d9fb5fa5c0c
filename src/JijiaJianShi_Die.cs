/*
 * Death state: plays die, then calls OnDieCallBack after 2.5 seconds.
 */
using UnityEngine;

public class JijiaJianShi_Die : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.ani.Play("die");
        target.gameTimer.Register(2.5f, () => 
        {
            target.OnDieCallBack();
        });
    }
}
