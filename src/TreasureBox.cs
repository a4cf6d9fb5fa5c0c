/*
 * A box the player can talk to, set up with a boss id and a reward string through InitReWard.
 * Talking opens its configured UI, then rolls 0 to 100 against the reward entries and grants the
 * first entry whose band the roll falls in. It falls back to 2 to 9 money when no entry wins or a
 * once-only reward was already claimed.
 */
using UnityEngine;

public class TreasureBox:Npc
{
    protected string reWardStr;
    protected string bossId;
    public void InitReWard(string bossId,string str)
    {
        this.bossId = bossId;
        reWardStr = str;
    }

    

    protected override void showUICallBack(object args)
    {
        string uiName = SingleBase<GameConfig>.Instance.getNpcById(Id)["UIName"];
        if (uiName == "None")
        {
            // With UIName None, nothing at all is granted.
            return;
        }
        Singleton<GameFacade>.Instance.UIManager.ShowUI(uiName);

        // Entries are separated by -, each written as Type:Amount:Rate; for Skill the amount is a
        // skill id.
        string[] strArr = reWardStr.Split('-');
        int roll = Random.Range(0, 101);
        for (int i = 0; i < strArr.Length; i++)
        {
            string[] itemArr = strArr[i].Split(':');
            int rate = int.Parse(itemArr[2]);
            // Rates act as consecutive bands: with Money:5:30-Skill:s1:20, a roll of 40 misses the
            // first entry, drops to 10 and wins the skill. A winning entry of unknown type grants
            // nothing, and the walk continues.
            if (roll < rate)
            {
                switch (itemArr[0])
                {
                    case "Money":
                        RoleProperty.Instance.Money.Value += int.Parse(itemArr[1]);
                        SingletonUI<RewardUI>.Instance?.ShowRewardMsg("获得金币:" + itemArr[1]);
                        return;
                    case "Potential":
                        if (RoleProperty.Instance.IsHasReWard(bossId, itemArr[0]))
                        {
                            getRandomMoney();
                            return;
                        }
                        PlayerProperty.Instance.Potential.Value += int.Parse(itemArr[1]);
                        RoleProperty.Instance.AddReWard(bossId, itemArr[0]);
                        SingletonUI<RewardUI>.Instance?.ShowRewardMsg("获得潜力:" + itemArr[1]);
                        return;
                    case "Skill":
                        if (RoleProperty.Instance.IsHasReWard(bossId, itemArr[0]))
                        {
                            getRandomMoney();
                            return;
                        }
                        RoleProperty.Instance.skillArr.Add(itemArr[1]);
                        RoleProperty.Instance.AddReWard(bossId, itemArr[0]);
                        SingletonUI<RewardUI>.Instance?.ShowRewardMsg("获得技能:" + SingleBase<GameConfig>.Instance.getSkillById(itemArr[1])["Name"]);
                        return;
                }
            }
            roll -= rate;
        }

        getRandomMoney();
    }

    protected virtual void getRandomMoney()
    {
        int money = Random.Range(2, 10);
        RoleProperty.Instance.Money.Value += money;
        SingletonUI<RewardUI>.Instance?.ShowRewardMsg("获得金币:" + money);
    }
}
