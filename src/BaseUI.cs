/*
 * Base for screen windows built from a prefab. UIManager constructs the object, then OnLoad
 * attaches the instantiated GameObject. OnLoad gives it a sorted Canvas and a GraphicRaycaster,
 * runs Init and then applies the recorded show state. Show and Hide only toggle the canvas, so
 * hidden windows keep their objects and state. Close destroys the GameObject and removes the
 * window from UIManager's list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BaseUI
{
    protected Transform m_parentTf;
    protected GameObject m_go;
    /// <summary>
    /// 用户存放查找过的节点 <节点名称，节点对象>
    /// </summary>
    protected Dictionary<string, GameObject> m_cache_gos = new Dictionary<string, GameObject>();
    protected Canvas m_canvas;
    private bool m_done;
    /// <summary>
    /// Higher values draw on top of other windows under the same root canvas.
    /// </summary>
    protected int m_sort_order = 0;

    /// <summary>
    /// Starts true, so a window appears as soon as it loads unless Hide was called first.
    /// </summary>
    protected bool m_isShow = true;
    public BaseUI() { }
    public virtual string uiName { get { return string.Empty; } }
    public bool IsShow { get { return m_isShow; } set { this.m_isShow = value; } }
    protected bool IsDone { get { return m_done; } set { m_done = value; } }
    public virtual void Close()
    {
        m_isShow = false;
        m_done = false;
        m_cache_gos.Clear();
        if (m_go != null)
        {
            // The callbacks are nulled before Destroy so the listeners drop their references to
            // this window's handlers.
            UIEventListener[] children = m_go.GetComponentsInChildren<UIEventListener>();
            for (int i = 0; i < children.Length; i++)
            {
                UIEventListener item = children[i];
                item.onClick = null;
                item.onDown = null;
                item.onEnter = null;
                item.onExit = null;
                item.onUp = null;
                item.onDrag = null;
                item.onBeginDrag = null;
                item.onEndDrag = null;
            }
            GameObject.Destroy(m_go);
        }
        m_go = null;
        m_canvas = null;
        // After this, FindUI no longer returns the window, and the next ShowUI builds a fresh one.
        Singleton<GameFacade>.Instance.UIManager.RemoveUI(this);
    }
    public virtual void Show()
    {
        this.m_isShow = true;
        // Before OnLoad only the flag is stored; OnLoad later reads it and calls Show or Hide once
        // the canvas exists.
        if (!m_done)
        {
            return;
        }
        if (this.m_canvas != null)
        {
            m_canvas.enabled = true;
        }
    }
    public virtual void Hide()
    {
        this.m_isShow = false;
        if (!m_done)
        {
            return;
        }
        if (this.m_canvas != null)
        {
            m_canvas.enabled = false;
        }
    }

    public virtual void OnUpdate(float dt)
    {
        if (this.m_go == null)
        {
            return;
        }
    }
    protected virtual void Init()
    {

    }
    public void OnLoad(GameObject go)
    {
        m_go = go;
        // The raycaster lets the EventSystem hit this window's graphics, so buttons and
        // UIEventListener callbacks get input.
        if (this.m_go.GetComponent<GraphicRaycaster>() == null)
        {
            this.m_go.AddComponent<GraphicRaycaster>();
        }
        m_canvas = this.m_go.GetComponent<Canvas>();
        if (m_canvas == null)
        {
            m_canvas = this.m_go.AddComponent<Canvas>();
        }
        // overrideSorting makes this nested canvas use its own sortingOrder instead of the
        // parent's.
        m_canvas.overrideSorting = true;
        m_canvas.sortingOrder = this.m_sort_order;
        m_canvas.sortingLayerName = "ground";
        // Init runs before m_done is set and before the show state is applied, so subclasses wire
        // their events before the first Show.
        Init();
        m_done = true;
        if (this.m_isShow)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// 在m_go下查找
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject Find(string name)
    {
        if (m_cache_gos.ContainsKey(name))
        {
            return m_cache_gos[name];
        }
        // The name is a path relative to m_go, such as "close". The first result is cached, so
        // later lookups of that name skip the hierarchy search.
        m_cache_gos.Add(name, this.m_go.transform.Find(name).gameObject);
        return m_cache_gos[name];
    }
    /// <summary>
    /// 从go上面查找
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public T Find<T>(GameObject go) where T : Component
    {
        return go.GetComponent<T>();
    }
    /// <summary>
    /// 在m_go的子节点面查找
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    public T Find<T>(string name) where T : Component
    {
        return Find<T>(Find(name));
    }
    /// <summary>
    /// 对某节点添加监听
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    protected UIEventListener Register(GameObject go)
    {
        // Reuses the node's existing listener or adds one, so repeated registrations share the
        // same callbacks.
        return UIEventListener.Get(go);
    }
    /// <summary>
    /// 对某节点添加监听
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    protected UIEventListener Register(string name)
    {
        var go = Find(name);
        if (go != null)
        {
            return Register(go);
        }
        return null;

    }
    /// <summary>
    /// The parameters match UIEventListener's delegates, so this can be assigned directly as a
    /// pointer callback.
    /// </summary>
    public virtual void OnClose(GameObject o, PointerEventData pData)
    {
        Close();
    }
}
