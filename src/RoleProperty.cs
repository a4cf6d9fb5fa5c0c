/*
 * Holds account-level state as a lazily created singleton: the level states, owned skill ids,
 * money, the two-item shop offer and boss rewards taken. Init must run before any other member,
 * because the constructor creates none of the collections. Init then also initialises
 * PlayerProperty. Purchases apply their effect by row Type and charge the row's Cost.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;

public class RoleProperty
{

    public Dictionary<string, bool> levelDic;//关卡死亡状态
    /// <summary>
    /// Owned skills not currently equipped; PlayerProperty.AddSkill and RemoveSkill move ids in and
    /// out.
    /// </summary>
    public List<string> skillArr;//当前持有技能
    public PropertyElement<int> Money;//金钱
    private static RoleProperty instance;
    public Dictionary<string, bool> shopDic;
    /// <summary>
    /// Seconds; 1800 means thirty minutes.
    /// </summary>
    public float RecoverTime;//boss重生时间间隔
    public static RoleProperty Instance
    {
        get {
            if (instance == null)
            {
                instance = new RoleProperty();
            }
            return instance;
        }
    }
    /// <summary>
    /// boss掉落
    /// </summary>
    public Dictionary<string, Dictionary<string, bool>> bossReWardDic;

    /// <summary>
    /// 记录运行时间
    /// </summary>
    public PropertyElement<long> RunReTime;
    private RoleProperty()
    {

    }

    public void Init()
    {
        levelDic = new Dictionary<string, bool>();
        bossReWardDic = new Dictionary<string, Dictionary<string, bool>>();
        RunReTime = new PropertyElement<long>();
        Money = new PropertyElement<int>();
        Money.Value = 0;
        // Whole seconds since DateTime's epoch, which RunTimeDiff subtracts from the current
        // value.
        RunReTime.Value = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        levelDic.Add("10001", false);
        skillArr = new List<string>();
        RecoverTime = 1800.0f;
        UpdateShopData();
        PlayerProperty.Instance.Init();
    }
    public void UpdateShopData()
    {
        shopDic = new Dictionary<string, bool>();
        // Draws random rows until two distinct Ids are picked, so the shop table needs at least
        // two different Ids for the loop to end. Repeated draws of an Id already picked are
        // skipped.
        while (true)
        {
            //闪现 伤害加成 潜力值加成 潜力值加成 恢复血量
            int lineIndex = UnityEngine.Random.Range(0, SingleBase<GameConfig>.Instance.getShopLines().Count);
            var shopData = SingleBase<GameConfig>.Instance.getShopLines()[lineIndex];
            if (!shopDic.ContainsKey(shopData["Id"]))
            {
                shopDic.Add(shopData["Id"], false);
                if (shopDic.Count == 2)
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 运行时长
    /// </summary>
    /// <returns></returns>
    public float RunTimeDiff()
    {
        // Integer-second difference: a start of 1000 and a current value of 1090 give 90.
        return DateTime.Now.Ticks / TimeSpan.TicksPerSecond - RunReTime.Value;
    }
    public bool BuyShopById(Dictionary<string, string> shopData)
    {
        var id = shopData["Id"];
        var type = shopData["Type"];
        //购买是否成功
        if (shopDic.ContainsKey(id))
        {
            shopDic[id] = true;
            // A Type other than the three listed applies no effect but is still charged.
            switch (type)
            {
                case "Consume":
                    useConsume(shopData);
                    break;
                case "Skill":
                    addSkill(shopData);
                    break;
                case "Buff":
                    fillBuff(shopData);
                    break;
            }
            // Cost text is parsed as an int: Money 120 with Cost "50" leaves 70.
            Money.Value -= int.Parse(shopData["Cost"]);
            return true;
        }
        
        return false;

    }
    private void useConsume(Dictionary<string, string> shopData)
    {
        var pro = shopData["Pro"];
        switch (pro)
        {
            case "Hp":
                // With MaxHp 100 and Arg1 "20", MaxHp becomes 120 and Hp is refilled to 120.
                PlayerProperty.Instance.MaxHp.Value+=int.Parse(shopData["Arg1"]);
                PlayerProperty.Instance.Hp.Value=PlayerProperty.Instance.MaxHp.Value;
                break;
        }
    }
    private void addSkill(Dictionary<string, string> shopData)
    {
        var skillId = shopData["Arg1"];
        // Keeps the owned list free of duplicates.
        if (skillArr.IndexOf(skillId) == -1)
        {
            skillArr.Add(skillId);
        }
    }
    private void fillBuff(Dictionary<string, string> shopData)
    {
        PlayerProperty.Instance.AddBuff(shopData);
    }
    /// <summary>
    /// 是否已经领取BossType
    /// </summary>
    /// <param name="bossId"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsHasReWard(string bossId,string type)
    {
        if (this.bossReWardDic.ContainsKey(bossId))
        {
            Dictionary<string, bool> rewardDic = this.bossReWardDic[bossId];
            // True only when the boss has this type recorded and flagged true.
            if (rewardDic.ContainsKey(type)&& rewardDic[type])
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 添加领取的BossType
    /// </summary>
    /// <param name="bossId"></param>
    /// <param name="type"></param>
    public void AddReWard(string bossId, string type)
    {
        // Creates the boss's entry on first use, otherwise adds or sets the type's flag.
        if (this.bossReWardDic.ContainsKey(bossId))
        {
            if (this.bossReWardDic[bossId].ContainsKey(type))
            {
                this.bossReWardDic[bossId][type] = true;
            }
            else
            {
                this.bossReWardDic[bossId].Add(type, true);
            }
        }
        else
        {
            Dictionary<string, bool> rewardDic = new Dictionary<string, bool>();
            rewardDic.Add(type,true);
            this.bossReWardDic.Add(bossId,rewardDic);
        }
    }
}
