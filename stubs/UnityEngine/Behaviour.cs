// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled and disabled. For a MonoBehaviour on an
// object active in the hierarchy, changing enabled runs OnEnable / OnDisable.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour behaviour)
                {
                    Lifecycle.Refresh(behaviour);
                }
            }
        }

        // Set without lifecycle calls (Instantiate's copy).
        internal void SetEnabledRaw(bool value)
        {
            isEnabled = value;
        }
    }
}
