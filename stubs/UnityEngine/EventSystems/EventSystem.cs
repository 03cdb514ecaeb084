// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the scene's event system (current is the last one
// enabled). No renderer, so RaycastAll is plain geometry: it lists the Graphics that are enabled, on active objects,
// whose RectTransform rect, taken to world space through the transform, contains the screen point. Screen points are
// used as world points, as for a screen-space overlay canvas (one unit a pixel, origin at the bottom left). Hits come
// last-created first (drawn later, on top).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public void RaycastAll(PointerEventData eventDataPointerEvent, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            Vector2 point = eventDataPointerEvent.position;
            List<GameObject> objects = new List<GameObject>(Engine.SceneObjects);
            for (int i = objects.Count - 1; i >= 0; i--)
            {
                GameObject go = objects[i];
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Graphic graphic in go.GetComponents<Graphic>())
                {
                    if (graphic.enabled && Contains((RectTransform)go.transform, point))
                    {
                        raycastResults.Add(new RaycastResult { gameObject = go });
                        break;
                    }
                }
            }
        }

        private static bool Contains(RectTransform rectTransform, Vector2 point)
        {
            Rect rect = rectTransform.rect;
            Vector3 a = rectTransform.TransformPoint(new Vector3(rect.xMin, rect.yMin, 0f));
            Vector3 b = rectTransform.TransformPoint(new Vector3(rect.xMax, rect.yMax, 0f));
            return point.x >= System.Math.Min(a.x, b.x) && point.x <= System.Math.Max(a.x, b.x)
                && point.y >= System.Math.Min(a.y, b.y) && point.y <= System.Math.Max(a.y, b.y);
        }
    }
}
