/*
 * A treasure box dropped by an enemy that pays out the moment it is talked to: it hides the talk
 * button, schedules its own destruction, then rolls its reward string. The roll works as in
 * TreasureBox, except that an entry wins when the roll is less than or equal to its rate, and
 * fallback money is 1 to 3.
 */
using System.Collections;
using UnityEngine;

public class NpcTreasureBox:TreasureBox
{
    protected override void showUICallBack(object args)
    {
        ArrayList list = new ArrayList();
        list.Add(false);
        list.Add(SingleBase<GameConfig>.Instance.getNpcById(Id)["TalkBtn"]);
        EventManager.Instance.PostEvent(Defines.OnSetTalkActiveEvent, list);
        // Unity destroys the object at the end of the frame, so the reward code below still runs.
        Object.Destroy(gameObject);

        string[] strArr = reWardStr.Split('-');
        int roll = Random.Range(0, 101);
        for (int i = 0; i < strArr.Length; i++)
        {
            string[] itemArr = strArr[i].Split(':');
            int rate = int.Parse(itemArr[2]);
            // With roll 30 and entries rated 30 then 20, the first entry wins; at roll 31 it moves
            // on with a roll of 1.
            if (roll <= rate)
            {
                switch (itemArr[0])
                {
                    case "Money":
                        RoleProperty.Instance.Money.Value += int.Parse(itemArr[1]);
                        Singleton<GameFacade>.Instance.UIManager.ShowTip("获得金币:"+itemArr[1]);
                        return;
                    case "Potential":
                        // Potential and skills are granted once per boss; a repeat falls back to
                        // random money.
                        if (RoleProperty.Instance.IsHasReWard(bossId, itemArr[0]))
                        {
                            getRandomMoney();
                            return;
                        }
                        PlayerProperty.Instance.Potential.Value += int.Parse(itemArr[1]);
                        RoleProperty.Instance.AddReWard(bossId, itemArr[0]);
                        Singleton<GameFacade>.Instance.UIManager.ShowTip("获得潜力:" + itemArr[1]);
                        return;
                    case "Skill":
                        if (RoleProperty.Instance.IsHasReWard(bossId, itemArr[0]))
                        {
                            getRandomMoney();
                            return;
                        }
                        RoleProperty.Instance.skillArr.Add(itemArr[1]);
                        RoleProperty.Instance.AddReWard(bossId, itemArr[0]);
                        Singleton<GameFacade>.Instance.UIManager.ShowTip("获得技能:" + SingleBase<GameConfig>.Instance.getSkillById(itemArr[1])["Name"]);
                        return;
                }
            }
            roll -= rate;
        }

        getRandomMoney();
    }

    protected override void getRandomMoney()
    {
        int money = Random.Range(1, 4);
        RoleProperty.Instance.Money.Value += money;
        Singleton<GameFacade>.Instance.UIManager.ShowTip("获得金币:"+money);
    }
}
