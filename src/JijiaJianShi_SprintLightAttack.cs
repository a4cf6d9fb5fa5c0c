/*
 * Sprinting slash. At 0.25 it faces the player and starts the animation. At 0.35 it checks a 1.4
 * by 2 area, spawns a projectile and pushes forward with 15. At 1.25 it moves to Strong_Attack4.
 * Each frame is clamped to the screen width.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class JijiaJianShi_SprintLightAttack : StateBase<JiJiaJianShi>
{
    public override void Enter(JiJiaJianShi target)
    {
        target.gameTimer.Register(0.25f, () =>
        {
            target.LookAtPlayer();
            target.ani.Play("sprint_light_attack");
            target.gameTimer.Register(0.1f, () =>
            {
                target.CheckAttack(new Vector2(1.4f, 2));
                // Integer Random.Range(0, 3) yields 0, 1 or 2: a straight JianQi, or a round one
                // whose amplitude of 2 or -2 decides which way the wave starts.
                switch(Random.Range(0, 3))
                {
                    case 0:
                        target.CreateJianQi();
                        break;
                    case 1:
                        target.CreateJianQiRound(2);
                        break;
                    case 2:
                        target.CreateJianQiRound(-2);
                        break;
                }
                target.AddForceForward(15);
            });
            target.gameTimer.Register(1f, () =>
            {
                target.machine.ChangeState(JiJiaJianShiType.Strong_Attack4);
            });
        });
    }

    public override void Execute(JiJiaJianShi target)
    {
        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
}
