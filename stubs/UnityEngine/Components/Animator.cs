// Stand-in for Unity's UnityEngine.Animator: no animation clips exist (no art), so Play shows nothing and every state is
// taken to last one second (GetCurrentAnimatorStateInfo(layer).length). enabled comes from Behaviour.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private const float StateLength = 1f;

        public void Play(string stateName)
        {
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(StateLength);
        }
    }
}
