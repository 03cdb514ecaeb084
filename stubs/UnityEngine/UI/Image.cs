// Stand-in for Unity's UnityEngine.UI.Image: a Graphic whose fill amount (0..1, clamped as Unity does) is stored.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [SerializeField] private float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = System.Math.Clamp(value, 0f, 1f); }
        }
    }
}
