/*
 * Persists progress as one JSON string in PlayerPrefs under Defines.SaveDataKey. SaveData copies
 * the live RoleProperty, PlayerProperty and Defines values into a SaveData object and serialises
 * it with JsonUtility. LoadData reverses this and replaces each collection rather than merging
 * into it. JsonUtility does not serialise dictionaries, so each dictionary is stored as two
 * parallel lists paired by index, and the boss reward table is stored as a key list plus one
 * underscore-joined string per key. Any field added to one method must be mirrored in the other.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SaveManager : BaseManager
{
    public SaveManager(GameFacade facade) : base(facade)
    {
    }

    /// <summary>
    /// With the key gone, HasSaveData returns false and the next boot skips LoadData.
    /// </summary>
    public void ClearSaveData() {
        if (PlayerPrefs.HasKey(Defines.SaveDataKey)) { 
            PlayerPrefs.DeleteKey(Defines.SaveDataKey);
        }
    }

    /// <summary>
    /// 是否有存档
    /// </summary>
    /// <returns></returns>
    public bool HasSaveData() { 
        return PlayerPrefs.HasKey(Defines.SaveDataKey);
    }

    public void LoadData() {
        // GameLoop calls this only after HasSaveData has returned true.
        SaveData data = JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString(Defines.SaveDataKey));

        RoleProperty.Instance.levelDic.Clear();

        // Entry i of levelIdArr pairs with entry i of levelUnLockArr. A duplicate id makes
        // Dictionary.Add throw and stops the load partway through.
        for (int i = 0; i < data.levelIdArr.Count; i++)
        {
            RoleProperty.Instance.levelDic.Add(data.levelIdArr[i], data.levelUnLockArr[i]);
        }

        #region 当前的物品信息
        RoleProperty.Instance.Money.Value = data.Money;
        RoleProperty.Instance.skillArr.Clear();
        RoleProperty.Instance.skillArr.AddRange(data.skillArr);
        RoleProperty.Instance.shopDic.Clear();
        for (int i = 0; i < data.shopIdsArr.Count; i++)
        {
            RoleProperty.Instance.shopDic.Add(data.shopIdsArr[i], data.shopUnckArr[i]);
        }
        RoleProperty.Instance.RunReTime.Value = data.RunReTime;
        #endregion

        #region 玩家角色属性信息
        PlayerProperty.Instance.MaxHp.Value = data.MaxHp;
        PlayerProperty.Instance.Hp.Value = data.Hp;
        PlayerProperty.Instance.MaxPower.Value = data.MaxPower;
        PlayerProperty.Instance.Power.Value = data.Power;
        PlayerProperty.Instance.Attack.Value = data.Attack;
        PlayerProperty.Instance.MoveSpeed.Value = data.MoveSpeed;
        PlayerProperty.Instance.JumpSpeed.Value = data.JumpSpeed;
        PlayerProperty.Instance.Potential.Value = data.Potential;
        PlayerProperty.Instance.Kill.Value = data.Kill;
        PlayerProperty.Instance.Die.Value = data.Die;
        PlayerProperty.Instance.skillDic.Clear();
        for (int i = 0; i < data.skillIdsArr.Count; i++)
        {
            PlayerProperty.Instance.skillDic.Add(data.skillTypeArr[i], data.skillIdsArr[i]);
        }
        #endregion

        RoleProperty.Instance.bossReWardDic.Clear();
        for (int i = 0; i < data.bossKeyReWardArr.Count; i++)
        {
            // Each stored string lists reward keys joined with '_', so "a_b" becomes a dictionary
            // with a and b both set to true.
            string[] tempArr = data.bossValueReWardArr[i].Split('_');
            Dictionary<string, bool> tempDic = new Dictionary<string, bool>();
            for (int j = 0; j < tempArr.Length; j++)
            {
                tempDic.Add(tempArr[j], true);
            }

            RoleProperty.Instance.bossReWardDic.Add(data.bossKeyReWardArr[i], tempDic);
        }


        #region 游戏设置信息
        // A zero attack-button position means no layout was saved, and every control keeps its
        // Defines value. Otherwise all ten position and scale values are restored together.
        if (!data.attackBtnPos.Equals(Vector2.zero))
        {
            Defines.JumpBtnPos = data.jumpBtnPos;
            Defines.JumpBtnScale = data.jumpBtnScale;
            Defines.AttackBtnPos = data.attackBtnPos;
            Defines.AttackBtnScale = data.attackBtnScale;
            Defines.RollBtnPos = data.rollBtnPos;
            Defines.RollBtnScale = data.rollBtnScale;
            Defines.TalkBtnPos = data.talkBtnPos;
            Defines.TalkBtnScale = data.talkBtnScale;
            Defines.JoystickPos = data.joystickPos;
            Defines.JoystickScale = data.joystickScale;
        }
        #endregion
    }

    public void SaveData() {
        SaveData data = new SaveData();

        // Key and value are added in the same pass, so the two lists stay paired by index in the
        // dictionary's enumeration order.
        foreach (var item in RoleProperty.Instance.levelDic)
        {
            data.levelIdArr.Add(item.Key);
            data.levelUnLockArr.Add(item.Value);
        }

        #region 当前的物品信息
        data.Money = RoleProperty.Instance.Money.Value;
        data.skillArr.AddRange(RoleProperty.Instance.skillArr);
        foreach (var item in RoleProperty.Instance.shopDic)
        {
            data.shopIdsArr.Add(item.Key);
            data.shopUnckArr.Add(item.Value);
        }
        data.RunReTime = RoleProperty.Instance.RunReTime.Value;
        #endregion

        #region 玩家角色属性信息
        data.MaxHp = PlayerProperty.Instance.MaxHp.Value;
        data.Hp = PlayerProperty.Instance.Hp.Value;
        data.MaxPower = PlayerProperty.Instance.MaxPower.Value;
        data.Power = PlayerProperty.Instance.Power.Value;
        data.Attack = PlayerProperty.Instance.Attack.Value;
        data.MoveSpeed = PlayerProperty.Instance.MoveSpeed.Value;
        data.JumpSpeed = PlayerProperty.Instance.JumpSpeed.Value;
        data.Potential = PlayerProperty.Instance.Potential.Value;
        data.Kill = PlayerProperty.Instance.Kill.Value;
        data.Die = PlayerProperty.Instance.Die.Value;

        foreach (var item in PlayerProperty.Instance.skillDic)
        {
            data.skillTypeArr.Add(item.Key);
            data.skillIdsArr.Add(item.Value);
        }
        #endregion

        foreach (var item in RoleProperty.Instance.bossReWardDic)
        {
            StringBuilder sb = new StringBuilder();
            Dictionary<string, bool> tempDic = item.Value;
            int i = 0;
            // Only keys whose value is true are written, and a separator follows every entry but
            // the last, so two true entries a and b become "a_b".
            foreach (var valueItem in tempDic)
            {
                if (valueItem.Value)
                {
                    sb.Append(valueItem.Key);
                }
                i++;
                if (i < tempDic.Count)
                {
                    sb.Append("_");
                }
            }

            data.bossKeyReWardArr.Add(item.Key);
            data.bossValueReWardArr.Add(sb.ToString());
        }


        #region 游戏设置信息
        data.jumpBtnPos = Defines.JumpBtnPos;
        data.jumpBtnScale = Defines.JumpBtnScale;
        data.attackBtnPos = Defines.AttackBtnPos;
        data.attackBtnScale = Defines.AttackBtnScale;
        data.rollBtnPos = Defines.RollBtnPos;
        data.rollBtnScale = Defines.RollBtnScale;
        data.talkBtnPos = Defines.TalkBtnPos;
        data.talkBtnScale = Defines.TalkBtnScale;
        data.joystickPos = Defines.JoystickPos;
        data.joystickScale = Defines.JoystickScale;
        #endregion

        // Replaces any previous save as a whole.
        PlayerPrefs.SetString(Defines.SaveDataKey, JsonUtility.ToJson(data));
    }
}
