/*
 * Game-wide constants and tunable statics: input axis names and key bindings, physics layer masks,
 * gameplay tips, the event-name strings posted through EventManager, and the default on-screen
 * control layout. Fields without readonly, such as the key codes, masks, LoadSceneName and layout
 * values, can be reassigned at runtime, and every reader then sees the new value.
 */
using UnityEngine;
/// <summary>
/// 关系映射或者命名替换
/// </summary>
public static class Defines
{
    public static readonly string Horizontal = "Horizontal";
    public static readonly string Vertical = "Vertical";
    public static readonly float GravityScale = 3.9f;
    public static string LoadSceneName = "";
    public static readonly string SaveDataKey = "saveData";
    public static KeyCode JumpKeyCode = KeyCode.Space;
    public static KeyCode Attack1KeyCode = KeyCode.J;
    public static KeyCode Attack2KeyCode = KeyCode.K;
    public static KeyCode RollKeyCode = KeyCode.I;
    public static KeyCode RunKeyCode = KeyCode.LeftShift;
    /// <summary>
    /// 结合Inspector面板设置Layers
    /// </summary>
    public static int EnemyMask = (1 << 10);
    /// <summary>
    /// Each mask is a single bit, 1 &lt;&lt; layer: layer 8 gives 256, layer 10 gives 1024 and
    /// layer 11 gives 2048. The layer indices must match the project's layer list, or Physics2D
    /// queries find nothing.
    /// </summary>
    public static int PlayerMask = (1 << 11);
    public static int GroundMask = (1 << 8);
    public static int PlatformMask = (1 << 16);
    public static int WallMask = (1 << 12);
    public static int PropMask = (1 << 17);
    /// <summary>
    /// Tip strings for display. Code reading them must pick an index within the five entries.
    /// </summary>
    public static string[] randomMsg = new string[]
    {
        "攻击会损耗体力值!",
        "注意看清boss招数再进行攻击.",
        "击杀boss有概率获得特殊奖励.",
        "获得的技能需要在背包中装备才能使用.",
        "潜力或者技能获得后,不会重复获得.",
    };
    #region 事件名称
    /// <summary>
    /// PostEvent takes these strings as event keys, so the poster and the listener must pass the
    /// same value. Note that onUpdateBtnEvent starts in lower case and must be matched exactly.
    /// </summary>
    public static readonly string OnHorizontalEvent = "OnHorizontalEvent";
    public static readonly string OnVerticalEvent = "OnVerticalEvent";
    public static readonly string OnJumpEvent = "OnJumpEvent";
    public static readonly string OnAttackEvent = "OnAttackEvent";
    public static readonly string OnAttack1Event = "OnAttack1Event";
    public static readonly string OnAttack2Event = "OnAttack2Event";
    public static readonly string OnRollEvent = "OnRollEvent";
    public static readonly string OnDashEvent = "OnDashEvent";
    public static readonly string OnDoubleJumpEvent = "OnDoubleJumpEvent";
    public static readonly string OnWallSlideEvent = "OnWallSlideEvent";
    public static readonly string OnBulletEvent = "OnBulletEvent";
    public static readonly string OnMouseDownEvent = "OnMouseDownEvent";
    public static readonly string OnMouseUpEvent = "OnMouseUpEvent";
    public static readonly string OnMouseEvent = "OnMouseEvent";
    public static readonly string OnHitEvent = "OnHitEvent";
    public static readonly string OnTalkEvent = "OnTalkEvent";
    public static readonly string OnSetTalkActiveEvent = "OnSetTalkActiveEvent";
    public static readonly string onUpdateBtnEvent = "onUpdateBtnEvent";
    #endregion

    #region inputUI
    /// <summary>
    /// These are the default on-screen control layout in canvas units. SaveData has a pos/scale
    /// pair for each control.
    /// </summary>
    public static Vector2 JumpBtnPos = new Vector2(347f, -191f);
    public static Vector3 JumpBtnScale = new Vector3(1.2f, 1.2f , 1f);
    public static Vector2 AttackBtnPos = new Vector2(16f, -247f);
    public static Vector3 AttackBtnScale = new Vector3(1f, 1f, 1f);
    public static Vector2 RollBtnPos = new Vector2(91f, 9f);
    public static Vector3 RollBtnScale = new Vector3(1f, 1f, 1f);
    public static Vector2 TalkBtnPos = new Vector2(343f, 134f);
    public static Vector3 TalkBtnScale = new Vector3(1f, 1f, 1f);
    public static Vector2 JoystickPos = new Vector2(-248f, -256f);
    public static Vector3 JoystickScale = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// Default on-screen controller type.
    /// </summary>
    public static ControllerUI.ControllerType CtlType = ControllerUI.ControllerType.Stick;
    #endregion
}
