/// <summary>
/// Three-swing ground combo: each swing turns to the player, plays its animation and sound, and
/// checks a 0.9 by 1 box at attackTf. The swings start at 0, 0.7 and 1.7 after entry, since each
/// later timer is registered inside the previous callback. The state returns to Idle 1.2 after the
/// third swing. Below health thresholds, the second and third swings also launch a sword bullet.
/// </summary>
public class DanDing_GroundAttack : StateBase<DanDing>
{
    public override void Enter(DanDing target)
    {
        base.Enter(target);

        //第一连击

        //看一下玩家位置

        target.LookAtPlayer();

        target.ani.Play("attack1");
        target.PlaySound("Sounds/foom");
        target.gameTimer.Register(0.08f, () => {
            target.AttackCheck(target,target.attackTf.position,new UnityEngine.Vector2(0.9f,1),Defines.PlayerMask);
        });
        target.gameTimer.Register(0.7f, () => {
            //看一下玩家位置
            target.LookAtPlayer();

            //第二连击
            target.ani.Play("attack2");
            target.PlaySound("Sounds/foom");

            // The second swing lunges with an impulse of 10 lasting 0.2.
            target.AddForce(10, 0.2f);
            target.gameTimer.Register(0.08f,()=> {
                // The second swing adds a sword bullet only at 30% health or less, for example
                // CurHp 6 or less with MaxHp 20.
                if(target.CurHp<=target.MaxHp*0.3f)
                {
                    target.CreateSwordBullet();
                }
                target.AttackCheck(target, target.attackTf.position, new UnityEngine.Vector2(0.9f, 1), Defines.PlayerMask);
            });
            target.gameTimer.Register(1,()=> {
                //看一下玩家位置
                target.LookAtPlayer();

                //第三连击
                target.ani.Play("attack3");
                target.PlaySound("Sounds/foom");

                target.gameTimer.Register(0.2f, () => {
                    // The third swing uses a looser 50% threshold, so with MaxHp 20 it fires a
                    // sword bullet from CurHp 10 down, earlier in the fight than the second swing
                    // does.
                    if (target.CurHp <=target.MaxHp * 0.5f)
                    {
                        target.CreateSwordBullet();
                    }
                    target.AttackCheck(target, target.attackTf.position, new UnityEngine.Vector2(0.9f, 1), Defines.PlayerMask);
                });

                target.gameTimer.Register(1.2f,()=> {
                    target.machine.ChangeState(DanDingType.Idle);
                });
            });
        });
    }
}
