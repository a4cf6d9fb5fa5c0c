/*
 * Dash attack. After 1.417 s of "StartDash" the turtle dashes for 3 s with a looping sound,
 * checking a 2.5 by 0.7 box at attack3Tf and calling Move every frame. It then plays "DashEnd" and
 * returns to Idle 1.083 s later.
 */
using UnityEngine;
using DG.Tweening;

public class WuGui_Attack3 : StateBase<WuGui>
{
    private bool isDash;
    /// <summary>
    /// Looping dash sound, destroyed when the dash ends and again in Exit, so leaving the state
    /// early, for example into Die, also stops it.
    /// </summary>
    private AudioSource dashAudio;
    public override void Enter(WuGui target)
    {
        isDash = false;
        target.ani.Play("StartDash");
        target.gameTimer.Register(1.417f, () => {
            isDash = true;
            target.ani.Play("RotateFlame");
            dashAudio = target.PlaySound("Sounds/dash_loop", true);
            target.gameTimer.Register(3, () => {
                isDash = false;
                target.ani.Play("DashEnd");
                if(dashAudio != null)
                {
                    Object.Destroy(dashAudio.gameObject);
                }
                target.gameTimer.Register(1.083f, () => { target.machine.ChangeState(WuGuiType.Idle);});
            });
        });
    }

    public override void Execute(WuGui target)
    {
        if(isDash)
        {
            target.AttackCheck(target, target.attack3Tf.position, new Vector2(2.5f, 0.7f), Defines.PlayerMask);
            target.Move();
        }
    }

    public override void Exit(WuGui target)
    {
        base.Exit(target);
        if(dashAudio != null)
        {
            Object.Destroy(dashAudio.gameObject);
        }
    }
}
