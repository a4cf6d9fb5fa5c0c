/*
 * Ground running state that restarts the run animation from its first frame and refills the grace
 * timer when grounded. Each frame it faces and moves with the input, then clamps X to the screen.
 */
using UnityEngine;
public class CommandMove : CommandBase {
    public CommandMove(Player p) : base(p) {
        
    }
    public override void Do() {
        if (p.IsGround()) {
            p.GraceTimer=p.GraceDelay;
        }
        p.ctl.ani.Play("run",0,0f);
    }
    public override void OnUpdate() {
        base.OnUpdate();
        //翻转面部判断,根据左右
        if (!p.IsRight()&&p.Move_H>0) {
            p.Flip();
        } else if(p.IsRight()&&p.Move_H<0) {
            p.Flip();
        }
        p.Move();
        //切换空闲状态
        if (p.Move_H==0&&p.Move_V==0) { 
            p.ChangeCommand(CommandType.Idle);
        }
        if (!p.IsGround()) {
            p.ChangeCommand(CommandType.Fall);
        }else{
            p.ctl.transform.position=Common.LimitPosToScreen_X(p.ctl.transform);
        }
    }
}
