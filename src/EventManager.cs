/*
 * A synchronous publish/subscribe hub held in a lazily created singleton. It keeps two separate
 * registries. ListenerList maps an event name to one combined delegate, and objListenerList maps a
 * Unity object to its own table of names and delegates, so the same name can be routed per object.
 * Adding a callback combines it into the existing multicast delegate, and removing one subtracts
 * it and drops the entry once nothing is left. Posting invokes the delegate immediately on the
 * calling thread, with no queue.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Holds a multicast delegate. The name-based registry sets listenObj to null, and no code here
/// assigns it anything else.
/// </summary>
public class EventListenerData
{
    public EventCallback callback;
    public UnityEngine.Object listenObj;
}

public class EventData
{
    public string Name;
    public object Data;
}

public class EventManager
{
    private List<EventData> PostEventList;
    private Hashtable ListenerList;

    private static EventManager _instance;
    public static EventManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EventManager();
            }
            return _instance;
        }
    }

    Hashtable objListenerList = new Hashtable();



    private EventManager()
    {
        PostEventList = new List<EventData>();
        ListenerList = new Hashtable();
    }

    #region 逻辑数据 组件之间数据传输
    public void AddEventListener(string eventName, EventCallback callback)
    {
        // Registering the same callback twice adds it twice. One post then runs it twice, and one
        // removal takes out only one copy.
        if (ListenerList.ContainsKey(eventName))
        {
            EventListenerData data = ListenerList[eventName] as EventListenerData;
            data.listenObj = null;
            data.callback += callback;
        }
        else
        {
            EventListenerData data = new EventListenerData();
            data.listenObj = null;
            data.callback = callback;
            ListenerList.Add(eventName, data);
        }

    }
    #endregion

    #region 移除逻辑监听
    public void RemoveEventListener(string eventName, EventCallback callback)
    {
        if (ListenerList.ContainsKey(eventName))
        {
            EventListenerData data = (EventListenerData)ListenerList[eventName];

            data.callback -= callback;
            // Removing the last delegate deletes the name, so a later AddEventListener starts a
            // fresh entry.
            if (data.callback == null)
                ListenerList.Remove(eventName);

        }
    }
    #endregion


    #region 添加监听
    public void AddEvent(string eventName, UnityEngine.Object obj, EventCallback callback)
    {
        // Objects are Hashtable keys, so lookup uses the object's Equals and GetHashCode, and each
        // object gets its own inner table of event names.
        if (objListenerList.ContainsKey(obj))
        {
            Hashtable objEvents = (Hashtable)objListenerList[obj];

            if (objEvents.ContainsKey(eventName))
            {
                ((EventListenerData)objEvents[eventName]).callback += callback;
            }
            else
            {
                EventListenerData listener = new EventListenerData();
                listener.callback = callback;
                objEvents.Add(eventName, listener);
            }
        }
        else
        {

            Hashtable objEvents = new Hashtable();
            EventListenerData listener = new EventListenerData();
            listener.callback = callback;
            objEvents.Add(eventName, listener);
            objListenerList.Add(obj, objEvents);
        }
    }
    #endregion

    #region 移除obj监听
    public void RemoveEvent(UnityEngine.Object obj, string eventName, EventCallback callback)
    {
        if (objListenerList.ContainsKey(obj))
        {
            Hashtable objEvents = (Hashtable)objListenerList[obj];
            if (objEvents.ContainsKey(eventName))
            {
                EventListenerData data = (EventListenerData)objEvents[eventName];
                data.callback -= callback;
                if (data.callback == null)
                {
                    objEvents.Remove(eventName);
                    // An object with no events left is dropped, so the registry stops holding a
                    // reference to it.
                    if (objEvents.Count == 0)
                        objListenerList.Remove(obj);
                }
            }
        }
    }

    /// <summary>
    /// Behaves the same as the other RemoveEvent overload, with the name and object arguments in
    /// swapped order.
    /// </summary>
    public void RemoveEvent(string eventName, UnityEngine.Object obj, EventCallback callback)
    {
        if (objListenerList.ContainsKey(obj))
        {
            Hashtable objEvents = (Hashtable)objListenerList[obj];
            if (objEvents.ContainsKey(eventName))
            {
                EventListenerData data = (EventListenerData)objEvents[eventName];
                data.callback -= callback;
                if (data.callback == null)
                {
                    objEvents.Remove(eventName);
                    if (objEvents.Count == 0)
                        objListenerList.Remove(obj);
                }
            }
        }
    }

    #endregion

    #region 通知监听

    public void PostEvent(UnityEngine.Object obj, string eventName, System.Object data = null)
    {
        if (objListenerList.ContainsKey(obj))
        {
            Hashtable objEvents = (Hashtable)objListenerList[obj];
            if (objEvents.ContainsKey(eventName))
            {
                EventListenerData listener = (EventListenerData)objEvents[eventName];
                // Only callbacks registered for this exact object and name run. An unknown object
                // or name is ignored silently, and an exception from a callback propagates to the
                // poster.
                listener.callback(data);
                return;
            }
        }
    }

    public void PostEvent(string eventName, System.Object data = null)
    {
        // The EventData wrapper serves only the lookup and the call; the callback receives the raw
        // data object.
        EventData dataValue = new EventData();
        dataValue.Data = data;
        dataValue.Name = eventName;

        if (ListenerList.ContainsKey(dataValue.Name))
        {
            EventListenerData callbackAct = (EventListenerData)ListenerList[dataValue.Name];
            // Every callback combined under this name runs, in the order it was added.
            callbackAct.callback(dataValue.Data);
        }
    }

    public void UpdateMessage()
    {

    }
    #endregion
}
