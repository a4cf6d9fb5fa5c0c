/*
 * Rising state that steers and moves, applies scaled gravity, and switches to Fall once vertical
 * speed drops below zero; callers apply the upward impulse before entering it.
 */
using UnityEngine;
public class CommandJump : CommandBase {
    public CommandJump(Player p) : base(p) { }
    public override void Do() {
        p.PlayAni("jump");
        p.ctl.PlaySound("Sounds/jump",false);
        // Clearing JumpTimer stops OnFixedUpdate from firing the same buffered press again, and
        // clearing GraceTimer blocks a second grace jump.
        p.JumpTimer = 0;
        p.GraceTimer = 0;
    }
    public override void OnUpdate() {
        //翻转面部判断
        if (!p.IsRight()&&p.Move_H>0) {
            p.Flip();
        } else if(p.IsRight()&&p.Move_H<0) {
            p.Flip();
        }
        //移动
        p.Move();
        p.motion.y += Physics.gravity.y * Time.deltaTime*Defines.GravityScale;
        if (p.motion.y<0) {
            p.ChangeCommand(CommandType.Fall);
        }else{
            p.ctl.transform.position=Common.LimitPosToScreen_X(p.ctl.transform);
        }
    }
}
