/*
 * Shows a boss's details panel from its enemy config row: icon, name, HP, attack, and one row per
 * non-money reward. InitData reads the row by boss id, fills the header texts, then clones the
 * grid's template item once per reward entry. Each clone shows the reward name, whether the player
 * already owns it, and its drop chance. The close button hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BossDesUI : SingletonUI<BossDesUI>
{
    public override string uiName
    {
        get { return UIType.BossDesUI.ToString(); }
    }

    public BossDesUI()
    {
        m_sort_order = 2;
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        Find<Button>("bg/close").onClick.AddListener(Close);
    }

    public void InitData(string bossId)
    {
        var map = SingleBase<GameConfig>.Instance.getEnemyById(bossId);
        Find<Image>("bg/icon/img").sprite = Resources.Load<Sprite>(map["Icon"]);
        Find<Text>("bg/nameTxt").text = map["Name"];
        Find<Text>("bg/hpTxt/Text").text = map["Hp"];
        Find<Text>("bg/atkTxt/Text").text = map["Attack"];

        GameObject itemGo = Find("bg/content/grid/item");
        // Rewards are '-'-separated entries of "type:id:chance", e.g. "Skill:101:30-Money:50:100"
        // gives one Skill row reading 获得概率:30% and no Money row. Money entries are skipped before
        // cloning. A type other than Skill or Potential still gets a row, but its name text stays
        // as the template's.
        string[] list_ReWard = map["ReWard"].Split('-');
        foreach (var str_reward in list_ReWard)
        {
            var arr_reward = str_reward.Split(':');
            if (arr_reward[0] == "Money") continue;

            var item = GameObject.Instantiate(itemGo, Find("bg/content/grid").transform);
            item.SetActive(true);
            switch (arr_reward[0])
            {
                case "Skill":
                    item.transform.Find("nameTxt").GetComponent<Text>().text = SingleBase<GameConfig>.Instance.getSkillById(arr_reward[1])["Name"];
                    break;
                case "Potential":
                    item.transform.Find("nameTxt").GetComponent<Text>().text = "潜力" + arr_reward[1];
                    break;
            }

            // Ownership is looked up by boss id and reward type only, not by the reward's id.
            item.transform.Find("isHasTxt").GetComponent<Text>().text
                = RoleProperty.Instance.IsHasReWard(bossId, arr_reward[0]) ? "已拥有" : "未获得";

            item.transform.Find("gailv").GetComponent<Text>().text = "获得概率:" + arr_reward[2] + "%";
        }
    }
}
