// Stand-in for Unity's UnityEngine.RectTransform: every GameObject's transform here, so GetComponent<RectTransform>()
// works everywhere. No layout: the rect is 100 x 100 centred on the object, in local space.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Rect rect
        {
            get { return new Rect(-50f, -50f, 100f, 100f); }
        }
    }
}
