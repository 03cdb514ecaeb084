// Stand-in for Unity's UnityEngine.UI.Graphic: the base of the UI elements that show something (Image, Text and
// TextMeshPro's texts). No rendering: the colour and the raycast target are plain data; enabled comes from Behaviour.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }
    }
}
