/*
 * Defeat panel with return and retry buttons, at sort order 3. Retry reloads the current scene and
 * return loads "wait". In the "wait" scene itself, retry is hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LossUI : SingletonUI<LossUI>
{
    public LossUI()
    {
        m_sort_order = 3;
    }

    public override string uiName
    {
        get { return UIType.LossUI.ToString(); }
    }

    protected override void Init()
    {
        base.Init();
        // The listeners are added in Init, not AddEvents.
        Find<Button>("bg/returnBtn").onClick.AddListener(onReturnBtn);
        Find<Button>("bg/againBtn").onClick.AddListener(onAgainBtn);
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "wait")
        {
            Find<Button>("bg/againBtn").gameObject.SetActive(false);
        }
    }

    //再来一次
    private void onAgainBtn()
    {
        Singleton<GameFacade>.Instance.SceneManager.ReLoadScene();
    }
    //返回 
    private void onReturnBtn()
    {
        Singleton<GameFacade>.Instance.SceneManager.LoadScene("wait");
    }
}
