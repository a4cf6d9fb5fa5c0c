/*
 * Shows the victory window; the OK button's handler, attached in Init, first unlocks the next
 * level and then loads the scene named wait.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 胜利界面
/// </summary>
public class WinUI : SingletonUI<WinUI>
{
    public WinUI()
    {
        m_sort_order = 3;
    }
    public override string uiName
    {
        get
        {
            return UIType.WinUI.ToString();
        }
    }
    protected override void Init()
    {
        base.Init();

        this.Find<Button>("bg/okBtn").onClick.AddListener(onOkBtn);
    }

    private void onOkBtn() 
    {
        //解锁下一关
        Singleton<GameFacade>.Instance.SceneManager.UnLockNextLevel();
        //加载等待场景
        Singleton<GameFacade>.Instance.SceneManager.LoadScene("wait");
    }

}
