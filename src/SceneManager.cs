/*
 * Loads scenes through an intermediate loading scene. LoadScene destroys all managers, stores the
 * target name in Defines.LoadSceneName, picks the completion callback and switches to the loading
 * scene. LoadSceneAsync must then be called to start the real load with activation held back, and
 * LoadSceneAsyncEnd to release it. When the load completes, the chosen callback re-initializes the
 * UI, audio and post-effect managers, sets up the scene and detaches itself.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 场景管理工厂
/// </summary>
public class SceneManager : BaseManager
{
    /// <summary>
    /// 异步场景对象
    /// </summary>
    private AsyncOperation asyncOperation;
    /// <summary>
    /// 关卡相关数据
    /// </summary>
    private Dictionary<string, string> levelDic;

    /// <summary>
    /// Completion handler chosen by the LoadScene overload and attached in LoadSceneAsync.
    /// </summary>
    private Action<AsyncOperation> callback;

    public SceneManager(GameFacade facade) : base(facade)
    {
        gameFacade=facade;
    }

    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

    }

    /// <summary>
    /// 加载场景
    /// </summary>
    /// <param name="name"></param>
    public void LoadScene(string name)
    {
        // Every manager is torn down before leaving the scene; the completion handlers later
        // re-initialize UI, audio and post effects.
        gameFacade.OnDestroyAllManager();
        Defines.LoadSceneName = name;
        callback=LoadCompletedCallBack;
        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
    }

    public void LoadScene(Dictionary<string, string> levelDic)
    {
        this.levelDic = levelDic;
        gameFacade.OnDestroyAllManager();
        Defines.LoadSceneName = levelDic["SceneName"];
        callback = LoadCompletedCallBackByLevelDic;
        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
    }

    public void ReLoadScene()
    {
        // Replays the last level passed to LoadScene, so one must have been given first.
        LoadScene(levelDic);
    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    public void LoadSceneAsync()
    {
        // Uses the name stored by LoadScene, so it must follow a LoadScene call.
        asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(Defines.LoadSceneName);
        // While activation is held, Unity stops progress at 0.9 and waits for LoadSceneAsyncEnd.
        asyncOperation.allowSceneActivation = false;
        //加载完成后执行回调
        asyncOperation.completed+=callback;
    }

    public void LoadSceneAsyncEnd()
    {
        asyncOperation.allowSceneActivation=true;
       
    }

    public float GetProgress()
    {
        // Progress reads 0 until LoadSceneAsync has run.
        if (asyncOperation == null)
        {
            return 0;
        }
        return asyncOperation.progress;
    }

    void LoadCompletedCallBackByLevelDic(AsyncOperation op)
    {
        //1.初始化管理者
        gameFacade.UIManager.OnInit();
        //2.初始化音效管理者
        gameFacade.AudioManager.OnInit();
        //3.初始化后处理管理者
        gameFacade.PostEffectManager.OnInit();
        //4.显示UI

        gameFacade.UIManager.ShowUI(UIType.FightUI);
        gameFacade.UIManager.ShowUI(UIType.ControllerUI);
        gameFacade.UIManager.ShowUI(UIType.BossHpUI);
        //5.播放音乐
        gameFacade.AudioManager.PlayBackgroundMusic(Resources.Load<AudioClip>(levelDic["BgMusic"]));
        //6.初始化玩家
        gameFacade.PlayerManager.InitPlayer();
        //7.初始化Boss
        gameFacade.EnemyManager.InitEnemy(levelDic["BossId"]);
        //8.把相机的Target设置为Player
        if (Camera.main.transform.GetComponent<CameraController>()!=null)
        {
            Camera.main.transform.GetComponent<CameraController>().target=gameFacade.PlayerManager.pCtl.transform;
        }
        //结束后移除事件
        asyncOperation.completed-=callback;
        // Unhooks this handler and clears the choice, so the next LoadScene must pick one again.
        callback=null;
    }

    /// <summary>
    /// 场景加载完成后执行的方法
    /// </summary>
    void LoadCompletedCallBack(AsyncOperation op)
    {
        //1.初始化管理者
        gameFacade.UIManager.OnInit();
        //2.初始化音效管理者
        gameFacade.AudioManager.OnInit();
        //3.初始化后处理管理者
        gameFacade.PostEffectManager.OnInit();

        // Only login and wait get scene setup; any other scene gets just the manager
        // initialization above.
        switch (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
        {
            case "login":
                //4.显示UI
                gameFacade.UIManager.ShowUI(UIType.LoginUI);
                Singleton<GameFacade>.Instance.AudioManager.PlayBackgroundMusic("Sounds/bgm1");
                break;
            case "wait":
                //场景初始化
                gameFacade.PlayerManager.InitPlayer();
                //播放背景音乐
                Singleton<GameFacade>.Instance.AudioManager.PlayBackgroundMusic("Sounds/Battle in the winter");
                //相机Target更改成玩家
                Camera.main.transform.GetComponent<CameraController>().target = gameFacade.PlayerManager.pCtl.transform;
                //追加UI到场景
                gameFacade.UIManager.ShowUI(UIType.ControllerUI);
                gameFacade.UIManager.ShowUI(UIType.FightUI);
                break;
        }

        //结束后移除事件
        asyncOperation.completed-=callback;
        callback=null;
    }

    public void UnLockNextLevel()
    {
        // Marks the current level cleared only if it is already listed, and adds the next level as
        // false unless it is already listed or is -1. For Id 2 unlocking 3, the entries become
        // 2:true and 3:false.
        string Id = levelDic["Id"];
        string unLockId = levelDic["UnLockLevelId"];
        if (RoleProperty.Instance.levelDic.ContainsKey(Id))
        {
            RoleProperty.Instance.levelDic[Id]=true;
        }

        if (!RoleProperty.Instance.levelDic.ContainsKey(unLockId) && unLockId!="-1")
        {
            RoleProperty.Instance.levelDic.Add(unLockId,false);
        }
    }

    public string GetCurrentLevelId()
    {
        return levelDic["Id"];
    }
}
