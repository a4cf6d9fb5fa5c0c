// Stand-in for Unity: Canvas and RectTransformUtility. UI objects live under a Canvas at the origin; their
// transform.position is canvas space in pixels, and the canvas is centred on the screen (a screen-space overlay).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";
    }

    public static class RectTransformUtility
    {
        // With no camera the point is taken as canvas space; otherwise the camera maps the world point.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
                return new Vector2(worldPoint.x + Screen.width / 2f, worldPoint.y + Screen.height / 2f);
            return cam.WorldToScreenPoint(worldPoint);
        }

        // The screen point in rect's local space (the space of its children's anchoredPosition). The canvases
        // are overlays, so cam is not used.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam,
            out Vector2 localPoint)
        {
            Vector3 canvasPoint = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, 0);
            Vector3 offset = canvasPoint - rect.position;
            offset.z = 0;
            Vector3 local = Quaternion.Inverse(rect.rotation) * offset;
            Vector3 scale = rect.lossyScale;
            localPoint = new Vector2(local.x / scale.x, local.y / scale.y);
            return true;
        }
    }
}
