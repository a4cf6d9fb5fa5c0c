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

        // Set by the host while it holds a pointer down on a UI object.
        public static bool pointerOverUI;

        public bool IsPointerOverGameObject()
        {
            return pointerOverUI;
        }

        // Fills raycastResults with the active raycast-target graphics under eventData.position, topmost first:
        // higher canvas sortingOrder first, then the later drawn (later in hierarchy order) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<Transform> drawOrder = new List<Transform>();
            foreach (GameObject go in Engine.Objects)
            {
                if (go.transform.parent == null)
                    AddInDrawOrder(go.transform, drawOrder);
            }
            List<(GameObject go, int sortingOrder, int index)> hits = new List<(GameObject, int, int)>();
            for (int i = 0; i < drawOrder.Count; i++)
            {
                Transform t = drawOrder[i];
                Graphic graphic = t.GetComponent<Graphic>();
                if (graphic == null || !graphic.enabled || !graphic.raycastTarget)
                    continue;
                if (!Contains(t, eventData.position))
                    continue;
                hits.Add((t.gameObject, SortingOrderOf(t), i));
            }
            hits.Sort((a, b) => a.sortingOrder != b.sortingOrder ? b.sortingOrder.CompareTo(a.sortingOrder) : b.index.CompareTo(a.index));
            foreach (var hit in hits)
            {
                raycastResults.Add(new RaycastResult { gameObject = hit.go });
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

        // The nearest enclosing Canvas that overrides sorting decides; otherwise the outermost Canvas.
        private static int SortingOrderOf(Transform t)
        {
            int order = 0;
            for (Transform p = t; p != null; p = p.parent)
            {
                Canvas canvas = p.GetComponent<Canvas>();
                if (canvas == null)
                    continue;
                order = canvas.sortingOrder;
                if (canvas.overrideSorting)
                    break;
            }
            return order;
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
