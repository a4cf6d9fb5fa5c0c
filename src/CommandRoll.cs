/*
 * Roll state lasting 0.5 seconds that faces the input direction once at entry. It then drives
 * motion.x at a fixed 8 units toward the facing side, ignoring further input, and returns to Idle.
 */
using UnityEngine;
public class CommandRoll : CommandBase {
    private float rollTime;
    public CommandRoll(Player p) : base(p) { }
    public override void Do() {
        // Zeroing RollTimer consumes the buffered roll request that Player.OnFixedUpdate checks.
        p.RollTimer=0;
        //翻转面部判断,根据左右
        if (!p.IsRight()&&p.Move_H>0) {
            p.Flip();
        } else if(p.IsRight()&&p.Move_H<0) {
            p.Flip();
        }
        p.ctl.ani.Play("roll",0,0f);
        rollTime=0.5f;
        p.ctl.PlaySound("Sounds/dash",false);
    }
    public override void OnUpdate() {
        // 持续时间计算
        rollTime -= Time.deltaTime;
        //速度移动,速度等于方向*固定速度
        p.motion.x = Mathf.Sign(p.IsRight() ? 1 : -1) *8f;
        //切换空闲状态
        if (rollTime<=0) {
            p.ChangeCommand(CommandType.Idle);
        }
        p.ctl.transform.position=Common.LimitPosToScreen_X(p.ctl.transform);
    }
}
