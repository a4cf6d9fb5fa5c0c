/*
 * Plain data object for saved progress: level unlocks, skills, money, purchases, boss rewards, the
 * on-screen control layout, stats and counters. The constructor creates every list empty so none
 * is null, while all numeric and vector fields, including the control positions and scales, start
 * at zero.
 */
using System.Collections.Generic;
using UnityEngine;
public class SaveData
{
    #region 关卡解锁记录
    public List<string> levelIdArr;
    public List<bool> levelUnLockArr;
    #endregion

    #region 技能记录
    public List<CommandType> skillTypeArr;
    public List<string> skillIdsArr;
    public List<string> skillArr;
    #endregion

    public int Money;

    #region 购买记录
    public List<string> shopIdsArr;
    public List<bool> shopUnckArr;
    #endregion

    #region boss奖励
    public List<string> bossKeyReWardArr;
    public List<string> bossValueReWardArr;
    #endregion

    #region inputUI
    public Vector2 jumpBtnPos;
    public Vector3 jumpBtnScale;
    public Vector2 attackBtnPos;
    public Vector3 attackBtnScale;
    public Vector2 rollBtnPos;
    public Vector3 rollBtnScale;
    public Vector2 talkBtnPos;
    public Vector3 talkBtnScale;
    public Vector2 joystickPos;
    public Vector3 joystickScale;
    #endregion
    public long RunReTime = 0;
    public float MaxHp;
    public float Hp;
    public float MaxPower;
    public float Power;
    public float Attack;
    public float MoveSpeed;
    public float JumpSpeed;
    public int Potential;
    public int Kill;
    public int Die;
    public SaveData()
    {
        levelIdArr = new List<string>();
        levelUnLockArr = new List<bool>();

        skillTypeArr = new List<CommandType>();
        skillIdsArr = new List<string>();
        skillArr = new List<string>();

        shopIdsArr = new List<string>();
        shopUnckArr = new List<bool>();

        bossKeyReWardArr = new List<string>();
        bossValueReWardArr = new List<string>();
    }
}
