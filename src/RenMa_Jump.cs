/*
 * Jump attack. RenMa leaps to the player's current x at its own height, and on landing it shakes
 * the camera and damages the player only if the player is on the ground. At 1.2 s it either chains
 * another jump or returns to PlayAi.
 */
using UnityEngine;
using DG.Tweening;

public class RenMa_Jump : StateBase<RenMa>
{
    public override void Enter(RenMa target)
    {
        base.Enter(target);
        target.LookAtPlayer();
        target.ani.Play("jump", 0, 0);
        Vector3 playerPos = Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.position;
        playerPos.y = target.transform.position.y;
        // DOJump uses power 2, one hop and 0.35 s after a 0.32 s delay, so the landing comes at
        // 0.67 s, before the 1.2 s callback.
        target.transform.DOJump(playerPos, 2, 1, 0.35f).SetDelay(0.32f).onComplete = () => {
            target.ShakeCamera();
            target.PlaySound("Sounds/explode");
            if(Singleton<GameFacade>.Instance.PlayerManager.pCtl != null && Singleton<GameFacade>.Instance.PlayerManager.pCtl.pl.IsGround())
            {
                Singleton<GameFacade>.Instance.PlayerManager.pCtl.pl.Hit(target);
            }
        };
        target.gameTimer.Register(1.2f, () => {
            if(target.CurHp < target.MaxHp / 2f)
            {
                // Below half health, Random.Range(0, 3) yields 0, 1 or 2, so one time in three the
                // boss jumps again instead of consulting PlayAi.
                if(Random.Range(0, 3) == 0)
                {
                    target.machine.ChangeState(RenMaType.Jump);                    
                }
                else
                {
                    target.PlayAi();
                }
            }
            else
            {
                target.PlayAi();                
            }
            
        });
    }
}
