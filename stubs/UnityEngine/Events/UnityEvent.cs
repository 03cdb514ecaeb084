// Stand-in for Unity's UnityEngine.Events.UnityEvent: runtime listeners kept as delegates in a list and called in the
// order they were added. [Serializable] so that Object.Instantiate copies the list and re-targets the delegates bound
// to objects of the copied hierarchy (what Unity's persistent listeners do in a prefab).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            // A copy, so a listener may add listeners while the event runs.
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
