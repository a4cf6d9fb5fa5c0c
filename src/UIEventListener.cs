/*
 * Component that forwards EventSystem pointer and drag events to assignable delegates, passing its
 * own GameObject and the event data. Get keeps at most one listener per GameObject by reusing an
 * existing one, so repeated registrations share callbacks. Each handler does nothing while its
 * delegate is null. BaseUI.Close clears the callbacks before destroying the window.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIEventListener : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler,
    IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler,
    IDropHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Delegates are fields, so assigning one with = replaces any earlier handler rather than
    /// adding to it.
    /// </summary>
    public Action<GameObject, PointerEventData> onClick;
    public Action<GameObject, PointerEventData> onDown;
    public Action<GameObject, PointerEventData> onEnter;
    public Action<GameObject, PointerEventData> onExit;
    public Action<GameObject, PointerEventData> onUp;
    public Action<GameObject, PointerEventData> onDrag;
    public Action<GameObject, PointerEventData> onDrop;

    public Action<GameObject, PointerEventData> onBeginDrag;
    public Action<GameObject, PointerEventData> onEndDrag;
    /// <summary>
    /// Returns the existing listener if present, otherwise attaches a new one.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
    public void OnDrop(PointerEventData eventData)
    {
        if (onDrop != null) onDrop(gameObject, eventData);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject, eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject, eventData);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject, eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject, eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject, eventData);
    }
    /// <summary>
    /// Implementing the drag interfaces makes this object the drag receiver, so drags stop here
    /// instead of reaching a parent handler such as a ScrollRect.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null) onDrag(gameObject, eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null) onBeginDrag(gameObject, eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null) onEndDrag(gameObject, eventData);
    }
}
