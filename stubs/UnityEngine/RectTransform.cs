// Stand-in for Unity's UnityEngine.RectTransform: every GameObject's transform here, so GetComponent<RectTransform>()
// works everywhere. No layout: the rect is sizeDelta (100 x 100 unless set) centred on the object, in local space.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Rect rect
        {
            get
            {
                return new Rect(-m_SizeDelta.x / 2f, -m_SizeDelta.y / 2f, m_SizeDelta.x, m_SizeDelta.y);
            }
        }
    }
}
