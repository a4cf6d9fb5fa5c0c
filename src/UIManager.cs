/*
 * Tracks open windows in a list and builds new ones from prefabs in Resources/UI. ShowUI shows a
 * window already in the list, found by name. Otherwise it reflects the class named after the
 * UIType, instantiates its prefab under the Canvas object and runs OnLoad. It then registers the
 * window. BaseUI.Close calls RemoveUI, so closed windows leave the list. Short-lived texts are
 * also spawned: world-space speech and hit numbers, and screen tips under DynamicCanvas.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIManager : BaseManager
{
    private Transform parentTf;
    /// <summary>
    /// ui飘血父节点
    /// </summary>
    private Transform dynamicParentTf;
    private List<BaseUI> m_ui_list = new List<BaseUI>();

    public UIManager(GameFacade facade) : base(facade)
    {

    }
    public override void OnInit()
    {
        // OnInit must run before any window or tip is created, because both parents are looked up
        // here; GameObject.Find only finds active objects.
        parentTf = GameObject.Find("Canvas").transform;
        dynamicParentTf = GameObject.Find("DynamicCanvas").transform;
    }
    public List<BaseUI> uiList { get { return m_ui_list; } }

    public virtual void OnUpdate(float dt)
    {
        // Walking backward lets a window close itself during its update without skipping the
        // others.
        for (int i = m_ui_list.Count - 1; i >= 0; i--)
        {
            m_ui_list[i].OnUpdate(dt);
        }
    }

    public void AddUI(BaseUI ui)
    {
        // A window is listed once even if added repeatedly.
        if (this.m_ui_list.IndexOf(ui) == -1)
        {
            this.m_ui_list.Add(ui);
        }
    }
    public void RemoveUI(BaseUI ui)
    {
        this.m_ui_list.Remove(ui);
    }


    /// <summary>
    /// 关闭某个界面
    /// </summary>
    public void CloseUI(BaseUI ui)
    {
        ui.Close();
    }
    /// <summary>
    /// 关闭所有界面
    /// </summary>
    public void CloseAllUI()
    {
        BaseUI ui = null;
        // Each Close removes its window through RemoveUI, so counting down keeps the remaining
        // indices valid.
        for (int i = m_ui_list.Count - 1; i >= 0; i--)
        {
            ui = m_ui_list[i];
            if (ui != null)
            {
                ui.Close();
            }
        }
    }

    /// <summary>
    /// 查找某个界面
    /// </summary>
    public BaseUI FindUI(UIType type)
    {
        for (int i = 0; i < m_ui_list.Count; i++)
        {
            // Matching relies on each subclass returning its type name from uiName; the base class
            // returns an empty string.
            if (m_ui_list[i].uiName == type.ToString())
            {
                return m_ui_list[i];
            }
        }
        return null;
    }

    public BaseUI FindUI(string uiName)
    {
        for (int i = 0; i < m_ui_list.Count; i++)
        {
            if (m_ui_list[i].uiName == uiName)
            {
                return m_ui_list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 动态创建ui
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public BaseUI CreateUI(UIType type)
    {
        // The class name must equal the enum name and be resolvable by Type.GetType from that
        // short name. For example, UIType.BagUI builds class BagUI and prefab "UI/BagUI". The
        // SingletonUI constructor sets Instance before OnLoad.
        BaseUI ui = System.Activator.CreateInstance(System.Type.GetType(type.ToString())) as BaseUI;
        GameObject uiItem = GameObject.Instantiate(Resources.Load("UI/" + type.ToString()), parentTf, false) as GameObject;
        // OnLoad runs before AddUI, so the window is shown before it is listed.
        ui.OnLoad(uiItem);
        return ui;
    }

    public BaseUI CreateUI(string name)
    {
        BaseUI ui = System.Activator.CreateInstance(System.Type.GetType(name)) as BaseUI;
        GameObject uiItem = GameObject.Instantiate(Resources.Load("UI/" + name), parentTf, false) as GameObject;
        ui.OnLoad(uiItem);
        return ui;
    }


    /// <summary>
    /// 显示ui
    /// </summary>
    /// <param name="type"></param>
    public void ShowUI(UIType type)
    {
        BaseUI ui = FindUI(type);
        if (ui != null)
        {
            ui.Show();
        }
        else
        {
            ui = CreateUI(type);
            // An existing window is only re-enabled; a new one shows itself inside OnLoad.
            AddUI(ui);
        }
    }
    /// <summary>
    /// 显示ui
    /// </summary>
    /// <param name="type"></param>
    public void ShowUI<T>(UIType type, System.Action<T> callback) where T : BaseUI
    {
        BaseUI ui = FindUI(type);
        if (ui != null)
        {
            ui.Show();
        }
        else
        {
            ui = CreateUI(type);
            AddUI(ui);
        }
        if (callback != null)
        {
            // The callback receives null when the window is not of type T.
            callback(ui as T);
        }
    }
    public void ShowUI(string uiName)
    {
        BaseUI ui = FindUI(uiName);
        if (ui != null)
        {
            ui.Show();
        }
        else
        {
            ui = CreateUI(uiName);
            AddUI(ui);
        }
    }

    /// <summary>
    /// 隐藏ui
    /// </summary>
    /// <param name="type"></param>
    public void HideUI(UIType type)
    {
        BaseUI ui = FindUI(type);
        if (ui != null)
        {
            ui.Hide();
        }
    }
    /// <summary>
    /// 当管理类销毁时，关闭所有界面
    /// </summary>
    public override void OnDestroy()
    {
        this.CloseAllUI();
    }
    #region 项目特殊入口

    //显示Tip飘文字

    /// <summary>
    /// 怪物讲话
    /// </summary>
    public void ShowTipTxt(Transform tf, string msg)
    {


        GameObject go = GameObject.Instantiate(Resources.Load("UI/TipTxt")) as GameObject;
        // The prefab is a world-space canvas placed at the speaker's position and shrunk by 100 to
        // world scale.
        go.GetComponent<Canvas>().worldCamera = Camera.main;
        go.transform.position = tf.position;
        go.transform.localScale = new Vector3(0.01f, 0.01f, 1);

        go.GetComponent<Text>().text = msg;
        // Rises one unit over one second with a bouncing ease, then destroys itself.
        go.transform.DOMoveY(tf.position.y + 1, 1).SetEase(Ease.OutBounce).onComplete = () =>
        {
            GameObject.Destroy(go);
        };
    }
    /// <summary>
    /// 伤害显示
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="num"></param>
    public void ShowHitNum(Transform tf, int num)
    {
        GameObject go = GameObject.Instantiate(Resources.Load("UI/HitNum")) as GameObject;
        go.GetComponent<Canvas>().worldCamera = Camera.main;
        go.transform.position = tf.position;
        go.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        // The int is turned into text by string concatenation, for example 25 becomes "25".
        go.GetComponent<Text>().text = num + "";
    }
    public void ShowTip(string msg)
    {
        GameObject tipUI = GameObject.Instantiate(Resources.Load("UI/TipUI"), dynamicParentTf, false) as GameObject;
        tipUI.transform.Find("Text").GetComponent<Text>().text = msg;
        // Slides to local y 200 over one second and is destroyed at 1.2 seconds, so it stays still
        // for 0.2 seconds.
        tipUI.transform.DOLocalMoveY(200, 1);
        GameObject.Destroy(tipUI, 1.2f);
    }
    #endregion
}
