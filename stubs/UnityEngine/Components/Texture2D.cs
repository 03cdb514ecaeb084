// Stand-in for Unity's UnityEngine.Texture2D: an image of a size, without pixels (e.g. a captured screenshot to share).
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }
}
