/// <summary>
/// 冰弹：DanDing发射的小子弹，移动与伤害检测由BulletBase完成
/// </summary>
public class LittleBullet : BulletBase
{
}
