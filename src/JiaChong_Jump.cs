/*
 * Leap attack. An upward impulse of 15 launches the body. A 4 by 2 box around the body is checked
 * at 0.6, with a sound and camera shake at 0.65. Ground checks start at 1, and landing leads to
 * Idle.
 */
using UnityEngine;

public class JiaChong_Jump : StateBase<JiaChong>
{
    private bool checkGround; //是否开启落地检查
    public override void Enter(JiaChong target)
    {
        // Reset per entry. Otherwise the ground contact at takeoff, or a flag left from the last
        // jump, would end the state at once.
        checkGround = false;
        target.ani.Play("jump", 0, 0);
        target.body.AddForce(Vector3.up * 15f, ForceMode2D.Impulse);
        //延迟一段时间再开启检查
        target.gameTimer.Register(1f, () =>
        {
            checkGround = true;
        });
        //创建攻击判定


        target.gameTimer.Register(0.6f, () =>
        {
            target.AttackCheck(target, target.transform.position, new Vector2(4, 2), Defines.PlayerMask);
        });
        target.gameTimer.Register(0.65f, () =>
        {
            target.PlaySound("Sounds/drop");
            target.ShakeCamera();
        });
    }

    public override void Execute(JiaChong target)
    {
        if (checkGround && target.IsGround())
        {
            target.machine.ChangeState(JiaChongType.Idle);
            return;
        }
        //上升过程中
        if (target.ani.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.65f)
        {
            target.Move(target.MoveSpeed / 3f);
        }
        // Clamped every frame so the drift cannot carry the boss off screen.
        target.transform.position = Common.LimitPosToScreen_X(target.transform);
    }
}
