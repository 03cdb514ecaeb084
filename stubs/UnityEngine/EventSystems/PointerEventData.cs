// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: a pointer's screen position for a raycast.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }
}
