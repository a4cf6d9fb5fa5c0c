using UnityEngine;

/// <summary>
/// 空指令（无指令）
/// </summary>
public class UnDoCommandNull : StateBase<Player>
{
}
