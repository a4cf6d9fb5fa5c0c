/*
 * Wall-slide state that stops motion and plays the slide animation. Each frame it sets the X scale
 * from the collision component's wallSide and descends at a constant speed, leaving for Fall off
 * the wall or Idle on the ground.
 */
using UnityEngine;
public class CommandWallSlide : CommandBase {
    Vector3 scale;
    public CommandWallSlide(Player p) : base(p) { }
    public override void Do() {
        base.Do();
        p.StopMove();
        p.PlayAni("wallSlide");
        // The scale is captured once, so only its X component is replaced each frame.
        scale = p.ctl.transform.localScale;
    }
    public override void OnUpdate() {
        scale.x = p.ctl.col.wallSide;
        p.ctl.transform.localScale = scale;
        //固定速度
        p.motion.y = Physics.gravity.y * 
        Defines.GravityScale * Time.fixedDeltaTime*5;
        if (!p.IsWall()) {
            p.ChangeCommand(CommandType.Fall);
        } else if (p.IsGround()) {
            p.ctl.CreateEffect(p.ctl.checkGroundTf.position,"jumpDown");
            p.ChangeCommand(CommandType.Idle);
        }
    }
}
