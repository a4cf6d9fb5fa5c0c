/*
 * Static access to the one open window of type T. The constructor publishes the new object and
 * Close clears it, so Instance is null while none is open. Init runs AddEvents once the prefab is
 * loaded.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SingletonUI<T> : BaseUI where T : BaseUI
{
    private static T m_instance;
    public static T Instance
    {
        get {
            return m_instance;
        }
        set {
            m_instance = value;
        }
    }
    protected override void Init()
    {
        base.Init();
        AddEvents();
    }
    protected SingletonUI()
    {
        // Each construction replaces the stored instance with the newest window.
        m_instance = this as T;
    }
    public override void Close()
    {
        base.Close();
        // RemoveEvent runs after base.Close has already destroyed the GameObject.
        RemoveEvent();
        m_instance = null;
    }
    protected virtual void AddEvents()
    {
    }
    protected virtual void RemoveEvent()
    {
    }
}
