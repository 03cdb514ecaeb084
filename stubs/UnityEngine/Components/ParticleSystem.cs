// Stand-in for Unity's UnityEngine.ParticleSystem: no particles are drawn; Play marks it as playing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }
    }
}
