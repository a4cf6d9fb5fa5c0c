/*
 * Pull-and-slam attack. For 2 s the player is dragged toward the turtle; then, after 0.833 s of
 * "AttackEnd", the turtle is pushed upward and checks a 3 by 2 hit box three times. Once 0.683 s
 * more have passed and the turtle is grounded again, it returns to Idle.
 */
using UnityEngine;
using DG.Tweening;

public class WuGui_Attack2 : StateBase<WuGui>
{
    /// <summary>
    /// isAdsorb enables the pull in Execute, and isChange permits leaving once grounded. Enter
    /// resets both because the same state instance serves every visit.
    /// </summary>
    private bool isChange;
    private bool isAdsorb;
    public override void Enter(WuGui target)
    {
        base.Enter(target);
        isChange = false;
        isAdsorb = true;
        target.ani.Play("AttackStart");
        target.gameTimer.Register(2, () => {
            isAdsorb = false;
            target.ani.Play("AttackEnd");
            target.gameTimer.Register(0.833f, () => {
                // A single AddForce call in Force mode adds 250 times the physics step as
                // momentum.
                target.body.AddForce(Vector2.up * 250, ForceMode2D.Force);
                target.PlaySound("Sounds/attack2");
                target.ani.Play("Attack_B");
                // Checks at 0, 0.06 and 0.12 s spread the hit window across the slam.
                target.gameTimer.Register(0f, () => {
                    target.AttackCheck(target, target.attack2Tf.position, new Vector2(3, 2), Defines.PlayerMask);
                });
                target.gameTimer.Register(0.06f, () => {
                    target.AttackCheck(target, target.attack2Tf.position, new Vector2(3, 2), Defines.PlayerMask);
                });
                target.gameTimer.Register(0.12f, () => {
                    target.AttackCheck(target, target.attack2Tf.position, new Vector2(3, 2), Defines.PlayerMask);
                });
                target.gameTimer.Register(0.683f, () => { isChange = true;});
            });
        });
    }

    public override void Execute(WuGui target)
    {
        if(isAdsorb && Singleton<GameFacade>.Instance.PlayerManager.pCtl != null)
        {
            // The direction runs from the player toward the turtle with y zeroed, so the pull is
            // horizontal at 2.5 units per second and moves the player's transform directly. It is
            // skipped when no player controller exists.
            Vector3 dir = (target.transform.position - Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.position).normalized;
            dir.y = 0;
            Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.Translate(dir * Time.deltaTime * 2.5f);
        }
        // Waiting for IsGround lets the upward hop land before Idle zeroes the velocity.
        if(isChange && target.IsGround())
        {
            target.machine.ChangeState(WuGuiType.Idle);
        }
    }
}
