/*
 * Declares the enums that give named values for each character kind and for the game's windows. It
 * also declares a delegate that takes one untyped argument, and the ICharacter contract. The UI
 * classes turn UIType members into strings with ToString and use them as their uiName.
 */
using UnityEngine;

public enum CommandType
{
    Idle,
    Move,
    Jump,
    Fall,
    Attack1,
    Attack2,
    Attack3,
    Roll,
    Hit,
    Die,
    Dash,
    DoubleJump,
    WallSlide,

    /// <summary>
    /// No values are set explicitly, so Bullet is 13, one past WallSlide, despite the blank line
    /// before it.
    /// </summary>
    Bullet
}
public enum DanDingType
{
    Idle,
    AirAttack,
    GroundAttack,
    Dash,
    DashAttack,
    AirShoot,
    Run,
    GroundShoot,
    GroundDoubleShoot,
    Die,
    Jump,
    Fall
}
/// <summary>
/// The argument is a plain object, so a handler must cast it back to whatever type the caller
/// passed.
/// </summary>
public delegate void EventCallback(object obj);
public enum GeDouWangType
{
    Idle,
    Die,
    Combo_Attack,
    Fly,
    Attack_Down,
    Bullet_Attack_1,
    Bullet_Attack_2,
    Bullet_Attack_3,
    Bullet_Attack_4
}
public enum GongFuMaoType
{
    Idle,
    Move,
    Die,
    Attack_1,
    Attack_2,
    Attack_Up,
    Fly_Roll,
    Attack_3,
    FireBall
}

/// <summary>
/// Hit takes an untyped args object, so its real type is a contract between each caller and each
/// implementer.
/// </summary>
public interface ICharacter
{
	void Move();
	void Move(float speed);
	void PlaySkill();
	void StopMove();
	bool IsRight();
	void Flip();
	bool IsGround();
	void Hit(object args);
}
public enum JiJiaJianShiType
{
    Charge_Attack,
    Dash_Back,
    Die,
    Idle,
    Roll_Back,
    Roll_Forward,
    Side_Kick,
    Sprint_Light_Attack,
    Sprint_Strong_Attack,
    Strong_Attack1,
    Strong_Attack2,
    Strong_Attack3,
    Strong_Attack4
}
public enum JiQiFuWangType
{
    Idle,
    Move,
    Attack1,
    Attack2,
    Attack3,
    Attack4,
    Combo,
    Throw,
    Die
}
public enum JiaChongType
{
    Idle,
    Attack1,
    Attack2,
    Die,
    MoveBack,
    MoveForward,
    Jump
}
public enum NiuTouRenType
{
    Idle,
    Drop,
    Attack1,
    Attack2,
    Attack3,
    Die,
    Move,
    SuperAttack
}
public enum NiuTouType
{
    Idle,
    Idle2,
    Move,
    Attack,
    Die,
    MoveToPlayer
}
/// <summary>
/// 女武者
/// </summary>
public enum NvWuType
{
    Idle,
    Move,
    Die,
    Skill6,
    Skill7,
    Skill8,
    Skill9
}
public enum PostEffectType
{
    Mask
}
/// <summary>
/// 刃蚂
/// </summary>
public enum RenMaType
{
    Idle,
    Walk,
    Run,
    Attack1,
    Attack2,
    Attack3,
    Die,
    Jump,
    Warscream
}
public enum ShiTouRenType
{
    Idle,
    Move,
    Attack1,
    Attack2,
    Attack3,
    Die
}
/// <summary>
/// Members are turned into uiName strings with ToString, so renaming a member changes the name its
/// window is known by.
/// </summary>
public enum UIType
{
    /// <summary>
    /// None is 0, so an unset UIType field reads as None rather than as any real window.
    /// </summary>
    None,

    LoginUI,
    LevelUI,
    GameSetUI,
    FightUI,
    BossHpUI,
    LossUI,
    WinUI,
    ControllerUI,
    SelectLevelUI,
    SetUI,
    PlayerProUI,
    BagUI,
    ShopUI,
    TeamUI,
    RewardUI,
    MessageUI,
    BossDesUI,
    SelectChallengeUI,
    
}
public enum WuGuiType
{
    Idle,
    Attack1,
    Attack2,
    Attack3,
    Die
}
public enum WuYaType
{
    /// <summary>
    /// Null takes 0 here, which makes Idle 1, unlike the enums where Idle is first and 0.
    /// </summary>
    Null,
    Idle,
    Move,
    Attack1,
    Attack2,
    Magic,
    Die
}
public enum WuYaoWangType
{
    Idle,
    MoveForard,
    MoveBack,
    Attack,
    Magic_Attack_1,
    Magic_Attack_2,
    Die
}
