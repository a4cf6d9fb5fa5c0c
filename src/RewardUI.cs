/*
 * Reward dialog whose text is set through ShowRewardMsg. Its OK button unlocks the next level,
 * then loads the wait scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardUI : SingletonUI<RewardUI>
{
    public override string uiName => UIType.RewardUI.ToString();

    public RewardUI()
    {
        m_sort_order = 3;
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        Find<Button>("bg/okBtn").onClick.AddListener(() => {
            GameFacade.Instance.SceneManager.UnLockNextLevel();
            GameFacade.Instance.SceneManager.LoadScene("wait");
        });
    }

    public void ShowRewardMsg(string msg)
    {
        Find<Text>("bg/msgTxt").text = msg;
    }
}
