/*
 * Title menu: start, continue, settings, quit and team buttons. The continue button is visible
 * only when save data exists. Starting a game while a save exists first asks for confirmation
 * through MessageUI, and confirming wipes the save, reinitialises the role and loads the "wait"
 * scene. With no save, start goes straight to "wait". Continue loads the save and then the same
 * scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LoginUI : SingletonUI<LoginUI>
{
    public override string uiName
    {
        get { return UIType.LoginUI.ToString(); }
    }

    protected override void Init()
    {
        base.Init();
        Find("btns/jixuBtn").gameObject.SetActive(Singleton<GameFacade>.Instance.SaveManager.HasSaveData());
    }

    protected override void AddEvents()
    {
        Register("btns/startBtn").onClick = OnStartBtn;
        Register("btns/jixuBtn").onClick = OnContinueBtn;
        Register("btns/setBtn").onClick = OnSetGameBtn;
        Register("btns/quitBtn").onClick = OnQuitGameBtn;
        Register("btns/zhizuozheBtn").onClick = OnTeamBtn;
    }

    private void OnTeamBtn(GameObject o, PointerEventData pData)
    {
        Singleton<GameFacade>.Instance.UIManager.ShowUI(UIType.TeamUI);
    }

    private void OnStartBtn(GameObject o, PointerEventData pData)
    {
        if (Singleton<GameFacade>.Instance.SaveManager.HasSaveData())
        {
            // MessageUI must be shown before Init is called on it. If its instance is still null,
            // the null-conditional skips Init and nothing else happens.
            Singleton<GameFacade>.Instance.UIManager.ShowUI(UIType.MessageUI);
            string msg = "是否开始新游戏?\n<color='red'>(之前存档将会丢失)</color>";
            MessageUI.Instance?.Init(msg, () =>
            {
                Singleton<GameFacade>.Instance.SaveManager.ClearSaveData();
                // The role is reset after the save is cleared, so the new game starts from fresh
                // role data.
                RoleProperty.Instance.Init();
                Singleton<GameFacade>.Instance.SceneManager.LoadScene("wait");
            });
        }
        else
        {
            Singleton<GameFacade>.Instance.SceneManager.LoadScene("wait");
        }
    }

    private void OnContinueBtn(GameObject o, PointerEventData pData)
    {
        // Save data must be loaded before the scene switch so the new scene sees it.
        Singleton<GameFacade>.Instance.SaveManager.LoadData();
        Singleton<GameFacade>.Instance.SceneManager.LoadScene("wait");
    }

    private void OnSetGameBtn(GameObject o, PointerEventData pData)
    {
        Singleton<GameFacade>.Instance.UIManager.ShowUI(UIType.SetUI);
    }

    private void OnDeveloperBtn(GameObject o, PointerEventData pData)
    {
    }

    private void OnQuitGameBtn(GameObject o, PointerEventData pData)
    {
        Application.Quit();
    }
}
