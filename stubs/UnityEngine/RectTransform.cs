// Stand-in for Unity's UnityEngine.RectTransform: every GameObject's transform here, so GetComponent<RectTransform>()
// works everywhere. No layout: the rect is sizeDelta (100 x 100 unless set) centred on the object, in local space.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
