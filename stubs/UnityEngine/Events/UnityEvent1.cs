// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0>: runtime listeners kept as delegates in a list and called
// in the order they were added. [Serializable] so that Object.Instantiate copies the list and re-targets the
// delegates bound to objects of the copied hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0>
    {
        private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            // A copy, so a listener may add listeners while the event runs.
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
