// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of the game's scripts. The engine calls their Awake,
// OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy and OnApplication* methods, found by name (private ones
// included, see Lifecycle). Coroutines (StartCoroutine) and Invoke run on the engine's frames.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken { get; set; }

        // OnEnable has run and OnDisable not since: the behaviour takes part in the frame.
        internal bool OnEnableCalled { get; set; }

        internal bool Started { get; set; }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            Engine.RegisterBehaviour(this);
        }

        // Runs the routine now up to its first yield; refused (null) on an object inactive in the hierarchy.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject == null || !gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        // Calls the method of that name (any access) after time seconds of game time.
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
