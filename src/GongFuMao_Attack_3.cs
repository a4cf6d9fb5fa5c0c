/*
 * Push attack. After playing attack_double_h, every frame moves the player horizontally at 3.5
 * units per second and clamps the player to the screen until PlayAi runs at 1.5.
 */
using UnityEngine;

public class GongFuMao_Attack_3 : StateBase<GongFuMao>
{
    public override void Enter(GongFuMao target)
    {
        base.Enter(target);
        target.ani.Play("attack_double_h"); 
        target.PlaySound("Sounds/foom", false);
        target.gameTimer.Register(1.5f, () => 
        {
            target.PlayAi();
        });
    }

    public override void Execute(GongFuMao target)
    {
        if (Singleton<GameFacade>.Instance.PlayerManager.pCtl != null)
        {
            // dir points from the player to the boss, so translating by -dir moves the player away
            // from the boss. Normalizing happens before y is zeroed. Example: boss 3 right and 4
            // above gives dir.x 0.6, so the push is 2.1 per second. When both share an x, the
            // boss's localScale.x is used.
            var dir = (target.transform.position - Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.position).normalized;
            if (dir.x == 0)
            {
                dir.x = target.transform.localScale.x;
            }
            dir.y = 0;
            Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.Translate(-dir * Time.deltaTime * 3.5f);
            Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.position = Common.LimitPosToScreen_X(Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform);
        }
    }
}
