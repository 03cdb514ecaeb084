// Stand-in for Unity's UnityEngine.Texture2D: an image of a size, without pixels (e.g. a captured screenshot to share).
namespace UnityEngine
{
    public class Texture2D : Object
    {
        private readonly int m_Width;
        private readonly int m_Height;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }
    }
}
