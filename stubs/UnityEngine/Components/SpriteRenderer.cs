// Stand-in for Unity's UnityEngine.SpriteRenderer: no sprite drawn; the draw mode and size are plain data.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [SerializeField] private SpriteDrawMode m_DrawMode;
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        public SpriteDrawMode drawMode
        {
            get { return m_DrawMode; }
            set { m_DrawMode = value; }
        }

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }
}
