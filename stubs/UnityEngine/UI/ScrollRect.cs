// Stand-in for Unity's UnityEngine.UI.ScrollRect: no dragging or layout; its content and horizontal normalized
// position (0 = left end, 1 = right end) are plain data, set by code and by HorizontalScrollSnap.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private float m_HorizontalNormalizedPosition;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_HorizontalNormalizedPosition; }
            set { m_HorizontalNormalizedPosition = value; }
        }
    }
}
