/*
 * Each Update refreshes the contact flags with Physics2D overlap circles of collisionRadius: one
 * at the child named checkGround against the ground and platform masks, and one sideOffset to each
 * side of the centre against the wall mask.
 */
using UnityEngine;

/// <summary>
/// 碰撞检测：角色的地面与墙面探测，每帧用Physics2D刷新
/// </summary>
public class Collision : MonoBehaviour
{
    public bool onGround;
    public bool onWall;
    /// <summary>
    /// 墙在右边为-1，在左边为1，滑墙时写入localScale.x，使角色背对墙面
    /// </summary>
    public int wallSide = 1;
    /// 探测半径
    public float collisionRadius = 0.2f;
    /// 左右探测点离中心的距离
    public float sideOffset = 0.5f;
    private Transform checkGroundTf;

    private void Awake()
    {
        checkGroundTf = transform.Find("checkGround");
    }

    private void Update()
    {
        Vector2 pos = transform.position;
        onGround = Physics2D.OverlapCircle(checkGroundTf.position, collisionRadius, Defines.GroundMask | Defines.PlatformMask) != null;
        bool onRightWall = Physics2D.OverlapCircle(pos + Vector2.right * sideOffset, collisionRadius, Defines.WallMask) != null;
        bool onLeftWall = Physics2D.OverlapCircle(pos + Vector2.left * sideOffset, collisionRadius, Defines.WallMask) != null;
        onWall = onRightWall || onLeftWall;
        if (onWall)
        {
            // With walls on both sides the right one wins; touching no wall leaves wallSide at its
            // last value.
            wallSide = onRightWall ? -1 : 1;
        }
    }
}
