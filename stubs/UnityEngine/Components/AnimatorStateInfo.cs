// Stand-in for Unity's UnityEngine.AnimatorStateInfo: the length of the state that plays.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private float m_Length;

        internal AnimatorStateInfo(float length)
        {
            m_Length = length;
        }

        public float length
        {
            get { return m_Length; }
        }
    }
}
