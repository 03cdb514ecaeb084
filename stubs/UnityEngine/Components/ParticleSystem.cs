// Stand-in for Unity's UnityEngine.ParticleSystem: no particles are drawn; Play does nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }
}
