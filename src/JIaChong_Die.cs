/*
 * Death state for JiaChong: plays die and calls OnDieCallBack from a 1f gameTimer callback
 * registered on entry.
 */
using UnityEngine;

public class JIaChong_Die : StateBase<JiaChong>
{
    public override void Enter(JiaChong target)
    {
        target.ani.Play("die");
        target.gameTimer.Register(1f, () =>
        {
            target.OnDieCallBack();
        });
    }

    public override void Execute(JiaChong target)
    {
    }

    public override void Exit(JiaChong target)
    {
    }
}
