// Stand-in for TextMeshPro's TMPro.TMP_Text: the base of TextMeshPro's texts, a Graphic holding its string (colour and
// enabled come from Graphic and Behaviour). No rendering.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] private string m_text = "";

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }
}
