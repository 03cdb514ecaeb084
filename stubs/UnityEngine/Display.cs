// Stand-in for Unity's UnityEngine.Display: the one display, of the Screen's size.
namespace UnityEngine
{
    public sealed class Display
    {
        public static Display main { get; } = new Display();

        public int systemWidth
        {
            get { return Screen.width; }
        }

        public int systemHeight
        {
            get { return Screen.height; }
        }
    }
}
