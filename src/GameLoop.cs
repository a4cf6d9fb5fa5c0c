/*
 * A Unity entry-point component that boots the game once, keeps itself across scene loads and
 * forwards frame and lifecycle callbacks to GameFacade. Awake initialises config and role data
 * before the managers, and reads any save afterwards, because LoadData writes into those already
 * initialised objects.
 */
using UnityEngine;

public class GameLoop : MonoBehaviour
{
    public static bool isLoaded = false;
    private bool mbOnLine;

    private void Awake()
    {
        // The static flag survives scene reloads, so a second copy of this object destroys itself
        // instead of booting again.
        if (isLoaded)
        {
            Destroy(gameObject);
            return;
        }
        isLoaded = true;
        DontDestroyOnLoad(gameObject);
        SingleBase<GameConfig>.Instance.Init();
        RoleProperty.Instance.Init();
        // 启动各种管理器
        GameFacade.Instance.InitManager();
        if (GameFacade.Instance.SaveManager.HasSaveData()) {
            GameFacade.Instance.SaveManager.LoadData();
        }
    }

    private void Start()
    {
        // 打开开始界面
        GameFacade.Instance.UIManager.ShowUI(UIType.LoginUI);

        GameFacade.Instance.AudioManager.PlayBackgroundMusic("Sounds/bgm1");
    }
    private void Update()
    {
        GameFacade.Instance?.OnUpdate();
    }
    private void FixedUpdate()
    {
        GameFacade.Instance?.OnFixedUpdate();
    }

    private void OnApplicationQuit()
    {
        // Quitting writes the whole current state through SaveData.
        GameFacade.Instance.SaveManager.SaveData();
    }

    private void OnApplicationFocus()
    {
        // Each call flips mbOnLine, which starts false. The first focus change therefore does not
        // save, and every second one does.
        if (mbOnLine) GameFacade.Instance.SaveManager.SaveData();
        mbOnLine = !mbOnLine;
    }

    #region 切换后台的执行
    private void OnApplicationPause(bool pause)
    {
        //切出后台的时候保存存档
        if (pause) GameFacade.Instance.SaveManager.SaveData();
    }

    #endregion
}
