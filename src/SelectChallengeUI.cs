/*
 * Builds the challenge list from GameConfig's challenge lines by cloning a template item into the
 * grid for each line and labeling it with its Name. An item's button shows a tip only when that
 * line's IsOpen is "1"; otherwise the click does nothing. The close button closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectChallengeUI : SingletonUI<SelectChallengeUI>
{
    public override string uiName => UIType.SelectChallengeUI.ToString();

    public SelectChallengeUI()
    {
        m_sort_order = 1;
    }

    protected override void Init()
    {
        base.Init();

        List<Dictionary<string, string>> lines = SingleBase<GameConfig>.Instance.getChallengeLines();
        for (int i = 0; i < lines.Count; i++)
        {
            // data is declared inside the loop, so each button's listener captures its own line's
            // dictionary.
            Dictionary<string, string> data = lines[i];
            GameObject item = Object.Instantiate(Find("bg/content/bg/grid/item"), Find("bg/content/bg/grid").transform);
            item.SetActive(true);
            Text text = item.transform.Find("Text").GetComponent<Text>();
            text.text = data["Name"];

            Button btn = item.transform.Find("btn").GetComponent<Button>();
            btn.onClick.AddListener(() => {
                if (data["IsOpen"] == "1")
                {
                    GameFacade.Instance.UIManager.ShowTip("作者很懒！正在开发中...");
                }
            });
        }
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        this.Find<Button>("bg/close").onClick.AddListener(Close);
    }
}
