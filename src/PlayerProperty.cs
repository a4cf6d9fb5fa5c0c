/*
 * Holds the player's runtime stats as a lazily created singleton; each stat is a PropertyElement
 * that notifies its listener on every assignment. Init loads base values from config player row
 * 10001 and clears skills and buffs. InitReset reloads the stats and recomputes Potential from
 * RoleProperty's boss rewards. Equipped skills sit in skillDic, one per CommandType and at most
 * three. Skills move between skillDic and RoleProperty.skillArr. Buffs are grouped by property
 * name and added onto move and jump speed.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;


public class PlayerProperty
{
    private static PlayerProperty _instance;
    /// <summary>
    /// Key is the buffed property name (buff.Pro); only the "JumpSpeed" and "MoveSpeed" lists are
    /// read here.
    /// </summary>
    public Dictionary<string, List<BuffProperty>> buffDic;

    /// <summary>
    /// Invoked after the equipped skills change so the skill UI can rebuild.
    /// </summary>
    public System.Action updateSkillAction;//更新加载技能UI Action
    public PropertyElement<float> MaxHp;
    public PropertyElement<float> Hp;
    //蓝量
    public PropertyElement<float> MaxPower;
    public PropertyElement<float> Power;

    public PropertyElement<float> Attack;

    public PropertyElement<float> MoveSpeed;

    public PropertyElement<float> JumpSpeed;

    public PropertyElement<int> Potential;//潜力值
    public Dictionary<string, string> data;//配置表player 数据
    //击杀
    public PropertyElement<int> Kill;
    public PropertyElement<int> Die;
    /// <summary>
    /// Equipped skill ids keyed by their command type, so two skills with the same type cannot be
    /// equipped together.
    /// </summary>
    public Dictionary<CommandType, string> skillDic;


    public static PlayerProperty Instance
    {
        get {
            // Built on first access; the private constructor leaves data unset until Init runs.
            if (_instance == null)
            {
                _instance = new PlayerProperty();
            }
            return _instance;
        }
    }

    private PlayerProperty()
    {
        MaxHp = new PropertyElement<float>();
        Hp = new PropertyElement<float>();
        MaxPower = new PropertyElement<float>();
        Power = new PropertyElement<float>();
        Attack = new PropertyElement<float>();
        MoveSpeed = new PropertyElement<float>();
        Potential = new PropertyElement<int>();
        JumpSpeed= new PropertyElement<float>();
        Kill = new PropertyElement<int>();
        Die = new PropertyElement<int>();
        skillDic = new Dictionary<CommandType, string>();
        buffDic = new Dictionary<string, List<BuffProperty>>();
    }

    /// <summary>
    /// 获取 加上buff跳跃高度
    /// </summary>
    /// <returns></returns>
    public float GetJumpSpeed()
    {
        // Base value plus every buff in the "JumpSpeed" list: base 5 with buffs 1 and 0.5 gives
        // 6.5.
        float v = this.JumpSpeed.Value;
        if (this.buffDic.ContainsKey("JumpSpeed"))
        {
            List<BuffProperty> buffs = this.buffDic["JumpSpeed"];
            for (int i = 0; i < buffs.Count; i++)
            {
                v += buffs[i].buff.Value;
            }
        }
        return v;
    }

    /// <summary>
    /// 获取 加上buff的移动速度
    /// </summary>
    /// <returns></returns>
    public float GetMoveSpeed()
    {
        // Same summing as GetJumpSpeed, over the "MoveSpeed" buff list.
        float v = this.MoveSpeed.Value;
        if (this.buffDic.ContainsKey("MoveSpeed"))
        {
            List<BuffProperty> buffs = this.buffDic["MoveSpeed"];
            for (int i = 0; i < buffs.Count; i++)
            {
                v += buffs[i].buff.Value;
            }
        }
        return v;
    }

    /// <summary>
    ///  角色初始化
    /// </summary>
    public void Init()
    {
        // Clearing here starts a new run with no equipped skills or buffs.
        skillDic.Clear();
        buffDic.Clear();
        // Each column is read with float.Parse, which throws on a missing key or malformed text.
        data = SingleBase<GameConfig>.Instance.getPlayerById("10001");
        Hp.Value = float.Parse(data["Hp"]);
        // Hp and MaxHp both come from the "Hp" column, so the player starts at full health.
        MaxHp.Value = float.Parse(data["Hp"]);
        Power.Value = float.Parse(data["Power"]);
        MaxPower.Value = float.Parse(data["Power"]);
        Attack.Value = float.Parse(data["Attack"]);
        MoveSpeed.Value = float.Parse(data["MoveSpeed"]);
        JumpSpeed.Value= float.Parse(data["JumpSpeed"]);
        // Setting Value fires listeners even when the value is already 0, so bound UI refreshes.
        Potential.Value = 0;
        Kill.Value = 0;
        Die.Value = 0;
    }
    public void Reset()//begin初始化
    {
        Hp.Value = this.MaxHp.Value;
        Power.Value= this.MaxPower.Value;
        MaxHp.Value = this.Hp.Value;
        MaxPower.Value = this.Power.Value;
    }
    /// <summary>
    /// 游戏开始初始化
    /// </summary>
    public void InitReset()
    {
        //设置装备属性
        Hp.Value = float.Parse(data["Hp"]);
        MaxHp.Value = float.Parse(data["Hp"]);
        Power.Value= float.Parse(data["Power"]);
        // These reads use data loaded by Init, so Init must run first.
        MaxPower.Value = float.Parse(data["Power"]);
        Attack.Value = float.Parse(data["Attack"]);
        MoveSpeed.Value = float.Parse(data["MoveSpeed"]);
        JumpSpeed.Value= float.Parse(data["JumpSpeed"]);
        //设置潜力值
        int potential = 0;
        // Counts bosses whose reward entry has "Potential" flagged true: three bosses with two
        // flagged gives 2.
        foreach (KeyValuePair<string, Dictionary<string, bool>> item in RoleProperty.Instance.bossReWardDic)
        {
            var dic = item.Value;
            if (dic.ContainsKey("Potential"))
            {
                if (dic["Potential"])
                {
                    potential++;
                }
            }
        }
        Potential.Value = potential;
    }

    public void Update()
    {
        // Regenerates one point of Power per second of scaled game time and clamps at MaxPower.
        // For example, 9.5 plus a 0.7 frame gives 10.2, which is capped to 10. While
        // Time.timeScale is 0, deltaTime is 0 and nothing regenerates.
        if (this.Power.Value<this.MaxPower.Value)
        {
            this.Power.Value += Time.deltaTime;
            if (this.Power.Value >= this.MaxPower.Value)
            {
                this.Power.Value = this.MaxPower.Value;
 
            }
        }
    }
    /// <summary>
    /// 是否拥有该命令技能
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool HasSkill(CommandType type)
    {
        if (skillDic.ContainsKey(type)) 
        { 
            return true;
        }
        return false;
    }
    /// <summary>
    /// True if the skill is either equipped in skillDic or owned but unequipped in
    /// RoleProperty.skillArr.
    /// </summary>
    public bool IsHasSkill(string skillId)
    {

        foreach (KeyValuePair<CommandType, string> item in skillDic)
        {
            if (item.Value == skillId)
            {
                return true;
            }
        }
        for (int i = 0; i < RoleProperty.Instance.skillArr.Count; i++)
        {
            if (RoleProperty.Instance.skillArr[i]== skillId)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 添加技能 type/skillItem
    /// </summary>
    /// <param name="skillId"></param>
    public bool AddSkill(string skillId)
    {
        // At most three equipped skills; a fourth is refused.
        if (skillDic.Count == 3)
        {
            return false;
        }
        string skillString = SingleBase<GameConfig>.Instance.getSkillById(skillId)["CommandType"];
        // The config's CommandType text must name a CommandType member, or Enum.Parse throws.
        var cType = (CommandType)System.Enum.Parse(typeof(CommandType), skillString);
        if (HasSkill(cType))
        {
            return false;
        }
        skillDic.Add(cType, skillId);
        // Equipping moves the id out of the owned list so it is not offered twice.
        RoleProperty.Instance.skillArr.Remove(skillId);
        if (updateSkillAction!=null)
        {
            updateSkillAction();
        }
        return true;
    }
    /// <summary>
    /// 删除技能   type/skillItem
    /// </summary>
    /// <param name="skillId"></param>
    public bool RemoveSkill(string skillId)
    {
        string skillString = SingleBase<GameConfig>.Instance.getSkillById(skillId)["CommandType"];
        var cType = (CommandType)System.Enum.Parse(typeof(CommandType), skillString);//(按键类型)System.Enum.Parse(类型, 字符);
        // Removes whatever skill holds this command type.
        skillDic.Remove(cType);
        if (updateSkillAction != null)
        {
            updateSkillAction();
        }
        // The id returns to the owned list after the callback runs, so a listener reading skillArr
        // there does not see it yet.
        RoleProperty.Instance.skillArr.Add(skillId);
        return true;
    }

    /// <summary>
    /// boss 掉落buff 捡到的buff
    /// </summary>
    /// <param name="dic"></param>
    public void AddBuff(Dictionary<string, string> dic)
    {
        // Shop rows and boss drops are both passed here as dictionaries and wrapped into a
        // BuffProperty.
        BuffProperty buffProperty = new BuffProperty(dic);
        if (this.buffDic.ContainsKey(buffProperty.buff.Pro))
        {
            this.buffDic[buffProperty.buff.Pro].Add(buffProperty);
        }
        else
        {
            List<BuffProperty> list = new List<BuffProperty>();
            list.Add(buffProperty);
            this.buffDic.Add(buffProperty.buff.Pro, list);
        }

        // FightUI's Instance is non-null only while that window is open, so the icon is added only
        // when it is on screen.
        if (SingletonUI<FightUI>.Instance != null)
        {
            SingletonUI<FightUI>.Instance.AddBuffItem(buffProperty);
        }
    }
    public void RemoveBuff()
    {
        this.buffDic.Clear();
        if (SingletonUI<FightUI>.Instance != null)
        {
            SingletonUI<FightUI>.Instance.ClearBuffItems();
        }
    }
}

/// <summary>
/// 监视器
/// </summary>
/// <typeparam name="T">数值类型</typeparam>
public class PropertyElement<T>
{
    public delegate void DelegateMethod(T value);
    public DelegateMethod delegateMethod;
    //给属性赋值/
    private T mValue;
    public T Value
    {
        get
        {
            return mValue;
        }
        set
        {
            this.mValue = value;
            if (this.delegateMethod != null)
            {
                // Listeners run on every assignment, even when the new value equals the old one.
                this.delegateMethod(value);
            }
        }
    }
}
