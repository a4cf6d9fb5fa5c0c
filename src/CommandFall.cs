/*
 * Airborne descent state that applies scaled gravity each frame, turns toward the horizontal input
 * and moves. It switches to Jump if vertical speed turns positive, or to Idle with a landing
 * effect and sound once grounded.
 */
using UnityEngine;
public class CommandFall : CommandBase {
    public CommandFall(Player p) : base(p) {
        
    }
    public override void Do() {
        p.ctl.ani.Play("fall");
    }
    public override void OnUpdate() {
        // Counts down the grace window that Idle or Move filled, so a jump press shortly after
        // leaving the ground still succeeds.
        p.GraceTimer-=Time.deltaTime;
        //下坠
        p.motion.y += Physics.gravity.y * Defines.GravityScale*Time.deltaTime;
        //翻转面部判断
        if (!p.IsRight()&&p.Move_H>0) {
            p.Flip();
        } else if(p.IsRight()&&p.Move_H<0) {
            p.Flip();
        }
        //移动
        p.Move();
        //切换动画
        if (p.motion.y>0) {
            p.ChangeCommand(CommandType.Jump);
        } else if (p.IsGround()) {
            p.ctl.CreateEffect(p.ctl.checkGroundTf.position,"jumpDown");
            p.ctl.PlaySound("Sounds/Landing",false);
            p.ChangeCommand(CommandType.Idle);
        }else{
            // Only while still airborne is X clamped to the screen, since the other branches have
            // already left this state.
            p.ctl.transform.position=Common.LimitPosToScreen_X(p.ctl.transform);
        }
    }
}
