// Stand-in for Unity: the EventSystem types that src/ uses (UnityEngine.EventSystems). There is no input
// module: the host calls the handler interfaces on an object's components itself, as the EventSystem would.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        // Screen position in pixels (origin bottom-left).
        public Vector2 position { get; set; }

        // The canvases are screen-space overlays, which press with no camera.
        public Camera pressEventCamera
        {
            get { return null; }
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }

        // Whether a raycast-target graphic lies under the mouse position.
        public bool IsPointerOverGameObject()
        {
            List<RaycastResult> hits = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = Input.mousePosition }, hits);
            return hits.Count > 0;
        }

        // Fills raycastResults with the active raycast-target graphics under eventData.position, topmost (the
        // later drawn, later in hierarchy order) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<Transform> drawOrder = new List<Transform>();
            foreach (GameObject go in Engine.Objects)
            {
                if (go.transform.parent == null)
                    AddInDrawOrder(go.transform, drawOrder);
            }
            for (int i = drawOrder.Count - 1; i >= 0; i--)
            {
                Graphic graphic = drawOrder[i].GetComponent<Graphic>();
                if (graphic != null && graphic.enabled && graphic.raycastTarget && Contains(drawOrder[i], eventData.position))
                    raycastResults.Add(new RaycastResult { gameObject = drawOrder[i].gameObject });
            }
        }

        // Active objects only, each before its children, children in order.
        private static void AddInDrawOrder(Transform t, List<Transform> list)
        {
            if (!t.gameObject.activeSelf)
                return;
            list.Add(t);
            for (int i = 0; i < t.childCount; i++)
            {
                AddInDrawOrder(t.GetChild(i), list);
            }
        }

        // Canvas space is centred on the screen; an object covers the points within 50 px of its position.
        private static bool Contains(Transform t, Vector2 screenPoint)
        {
            Vector2 point = screenPoint - new Vector2(Screen.width / 2f, Screen.height / 2f);
            Vector2 pos = t.position;
            return (point - pos).sqrMagnitude <= 50f * 50f;
        }
    }
}
