// Stand-in for Unity's UnityEngine.KeyCode: the keys the code asks Input about.
namespace UnityEngine
{
    public enum KeyCode
    {
        Home = 278
    }
}
