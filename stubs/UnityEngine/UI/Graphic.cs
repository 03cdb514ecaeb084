// Stand-in for Unity's UnityEngine.UI.Graphic: the base of the UI elements that show something (Image, Text and
// TextMeshPro's texts). No rendering: the colour is plain data; enabled comes from Behaviour.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
