/// <summary>
/// Three-hit melee combo. If the player is within 1.5 horizontally, the boss backsteps with an
/// impulse of -8 and attacks 0.5 later; otherwise it attacks at once. The first two hits each nudge
/// forward and check a 0.7 box at attack3Tf once, 0.4 apart. The third lunges with an impulse of 35
/// while Execute checks the box every frame for 0.2, and Fly follows 0.5 after the third hit.
/// </summary>
public class GeDouWang_Combo_Attack : StateBase<GeDouWang>
{
    bool isCheckAttack;
    public override void Enter(GeDouWang target)
    {
        // Cleared on each entry, since the flag is a field of the one shared state object.
        isCheckAttack = false;
        target.LookAtPlayer();

        if(target.GetDistancePlayer_X()<=1.5f)
        {
            target.ani.Play("miss");
            target.AddForce(-8, 0.2f);
            target.gameTimer.Register(0.5f,()=> {
                Attack(target);

            });
        }else
        {
            Attack(target);
        }
    }

    private void Attack(GeDouWang target)
    {
        target.ani.Play("attack_1");
        target.LookAtPlayer();
        target.AddForce(2, 0.2f);
        target.PlaySound("Sounds/foom");
        // A single check at the moment of the swing: the player must already be inside the box on
        // this frame.
        target.AttackCheck(target,target.attack3Tf.position,new UnityEngine.Vector2(0.7f,0.7f),Defines.PlayerMask);
        target.gameTimer.Register(0.4f, () => {
            target.ani.Play("attack_2");
            target.LookAtPlayer();
            target.AddForce(2, 0.2f);
            target.PlaySound("Sounds/foom");
            target.AttackCheck(target, target.attack3Tf.position, new UnityEngine.Vector2(0.7f, 0.7f), Defines.PlayerMask);

            target.gameTimer.Register(0.4f, () => {
                target.ani.Play("attack_3");
                target.LookAtPlayer();
                // The large impulse moves the boss far within 0.2, so the box is checked every
                // frame during that window instead of once.
                target.AddForce(35, 0.2f);
                target.PlaySound("Sounds/foom");
                isCheckAttack = true;

                target.gameTimer.Register(0.2f, () => {
                    isCheckAttack = false;
                });
                target.gameTimer.Register(0.5f, () => {
                    target.machine.ChangeState(GeDouWangType.Fly);
                });
            });
        });
    }

    public override void Execute(GeDouWang target)
    {
        base.Execute(target);
        if(isCheckAttack)
        {
            target.AttackCheck(target,target.attack3Tf.position,new UnityEngine.Vector2(0.7f,0.7f),Defines.PlayerMask);
        }
    }

}
