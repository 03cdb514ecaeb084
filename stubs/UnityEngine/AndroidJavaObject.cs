// Stand-in for Unity's UnityEngine.AndroidJavaObject: there is no Java side here. A call does nothing and answers the
// default value of its type, except that a Java object asked for is a plain AndroidJavaObject, so calls on it go on, and
// that static calls on the Connectivity class answer through its stand-in (stubs/AndroidConnectivity).
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == Connectivity.ClassName)
            {
                return (T)(object)Connectivity.CallStatic(methodName);
            }
            return Answer<T>(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        private static T Answer<T>(string name)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
        }
    }
}
