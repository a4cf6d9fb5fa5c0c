/*
 * Standing state that zeroes motion and restores the double jump on entry, and refills the grace
 * timer when grounded.
 */
using UnityEngine;
public class CommandIdle : CommandBase {
    public CommandIdle(Player p) : base(p) { }
    public override void Do() {
        if (p.IsGround()) {
            p.GraceTimer=p.GraceDelay;
        }
        p.ctl.ani.Play("idle");
        p.StopMove();
        p.canDoubleJump=true;
    }
    public override void OnUpdate() {
        if (p.Move_H != 0|| p.Move_V != 0) {
            p.ChangeCommand(CommandType.Move);
        }
        // Both checks run each frame, so losing the ground overrides a switch to Move made just
        // above.
        if (!p.IsGround()) {
            p.ChangeCommand(CommandType.Fall);
        }
    }
}
