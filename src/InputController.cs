/*
 * Turns left-mouse input into events when OnUpdate is called each frame. A press that is not over
 * UI raycasts from the main camera and posts OnMouseDownEvent with the hit, but only if a 3D
 * collider is hit. The held and release events are posted on every such frame, whether or not the
 * pointer is over UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class InputController
{
    public void OnUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
            {

            }
            else
            {
                Common.ScreenPointToRay(Camera.main, Input.mousePosition, (hit) =>
                {
                    EventManager.Instance.PostEvent(Defines.OnMouseDownEvent, hit);
                }, float.PositiveInfinity);
            }
        }
        if (Input.GetMouseButton(0))
        {
            EventManager.Instance.PostEvent(Defines.OnMouseEvent, null);
        }
        if (Input.GetMouseButtonUp(0))
        {
            EventManager.Instance.PostEvent(Defines.OnMouseUpEvent, null);
        }
    }
}
