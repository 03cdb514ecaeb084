// Stand-in for Unity's UnityEngine.AndroidJavaClass: a Java class as an AndroidJavaObject (see there: no Java side).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
