// Stand-in for Unity's UnityEngine.UI.Toggle: a Selectable holding isOn. No toggle group (the code switches its toggles
// itself).
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [SerializeField] private bool m_IsOn = true;

        public bool isOn
        {
            get { return m_IsOn; }
            set { m_IsOn = value; }
        }
    }
}
