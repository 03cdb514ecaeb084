// Stand-in for Unity's UnityEngine.UI.Selectable: the base of Button and Toggle; interactable is plain data (no
// transition visuals).
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }
}
