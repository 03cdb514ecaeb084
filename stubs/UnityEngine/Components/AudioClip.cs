// Stand-in for Unity's UnityEngine.AudioClip: a named sound asset without samples (the sound stand-ins print names).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
