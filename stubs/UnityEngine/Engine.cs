// Part of the stand-in for the Unity engine (not Unity API): the host API through which the Player, the tests and the
// other stand-ins drive it (scene builders, frames, time, pointer, application pause and quit, prefabs). A frame runs:
// Start -> FixedUpdate -> Update -> due Invokes and coroutines -> scheduled actions -> WaitForEndOfFrame coroutines ->
// pending Destroy -> pending scene load -> time advances by FrameTime.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        private const double Epsilon = 1e-6;

        private sealed class Timed
        {
            public double Due;
            public long Order;
            public int Frame;
            public Action Action;
            public Object Target;
            public MonoBehaviour Behaviour;
            public System.Reflection.MethodInfo MethodInfo;
        }

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Timed> destroys = new List<Timed>();
        private static readonly List<Timed> invokes = new List<Timed>();
        private static readonly List<Timed> scheduled = new List<Timed>();
        private static long order;
        private static int buildDepth;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        private static bool pointerDown;
        private static Vector2 pointerPosition;

        internal static double GameTime;
        internal static double RealTime;
        internal static double LevelLoadTime;
        internal static int FrameCount;
        // The thread that starts the engine and runs its frames: Unity's main thread.
        internal static int MainThread;
        internal static string ActiveScene = "";
        internal static bool FramePointerDown;
        internal static bool LastFramePointerDown;

        // What Application.internetReachability answers.
        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Every live object of the scene (roots and children, active or not, DontDestroyOnLoad ones included), in
        // creation order; prefabs and destroyed objects are left out.
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.Where(o => !o.IsAsset && !o.Destroyed).ToArray(); }
        }

        // PlayerPrefs' keys and values (int or string).
        public static IEnumerable<KeyValuePair<string, object>> Prefs
        {
            get { return PlayerPrefs.Entries(); }
        }

        internal static bool Building
        {
            get { return buildDepth > 0; }
        }

        internal static Vector2 PointerPosition
        {
            get { return pointerPosition; }
        }

        // Scene builders: SceneManager.LoadScene(name) runs the one registered under that name.
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Destroys every object (OnDisable / OnDestroy run), drops coroutines, invokes and scheduled actions; Time back
        // to 0, pointer released, no active scene, no sceneLoaded listener. PlayerPrefs and the registered scenes stay.
        public static void Reset()
        {
            MainThread = Environment.CurrentManagedThreadId;
            buildDepth = 0;
            pendingScene = null;
            pendingOperation = null;
            for (int pass = 0; pass < 10 && objects.Any(o => !o.Destroyed && !o.IsAsset); pass++)
            {
                DestroyRoots(true);
            }
            foreach (GameObject go in objects)
            {
                Lifecycle.MarkDestroyed(go);
            }
            objects.Clear();
            behaviours.Clear();
            destroys.Clear();
            invokes.Clear();
            scheduled.Clear();
            Coroutine.Clear();
            SceneManagement.SceneManager.ClearListeners();
            GameTime = 0;
            RealTime = 0;
            LevelLoadTime = 0;
            FrameCount = 0;
            ActiveScene = "";
            pointerDown = false;
            pointerPosition = Vector2.zero;
            FramePointerDown = false;
            LastFramePointerDown = false;
        }

        public static void Frame()
        {
            MainThread = Environment.CurrentManagedThreadId;
            FrameCount++;
            LastFramePointerDown = FramePointerDown;
            FramePointerDown = pointerDown;

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.OnEnableCalled && !b.Started && !b.Destroyed)
                {
                    b.Started = true;
                    Lifecycle.Call(b, Lifecycle.Of(b).Start);
                }
            }
            CallStarted(m => m.FixedUpdate);
            CallStarted(m => m.Update);
            RunInvokes();
            Coroutine.ResumeDue(false);
            RunScheduled();
            Coroutine.ResumeDue(true);
            RunDestroys();
            if (pendingScene != null)
            {
                LoadPendingScene();
            }

            GameTime += FrameTime;
            RealTime += FrameTime;
            objects.RemoveAll(o => o.Destroyed);
            behaviours.RemoveAll(b => b.Destroyed);
        }

        // Runs frames for that much game time.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        // Runs the action on a later frame, after Update, once delaySeconds of game time have passed. Survives
        // scene loads; dropped by Reset.
        public static void Schedule(Action action, float delaySeconds = 0f)
        {
            scheduled.Add(new Timed
            {
                Due = GameTime + delaySeconds, Order = ++order, Frame = FrameCount, Action = action
            });
        }

        // The pointer (mouse / one finger) as the following frames see it (Input).
        public static void SetPointer(bool down, Vector2 screenPosition)
        {
            pointerDown = down;
            pointerPosition = screenPosition;
        }

        // The application goes to the background for that long (real time advances; game time does not), then comes
        // back: OnApplicationPause(true), OnApplicationFocus(false), ..., OnApplicationFocus(true),
        // OnApplicationPause(false) to every behaviour of an active object.
        public static void Pause(float seconds)
        {
            SendToActive(m => m.OnApplicationPause, true);
            SendToActive(m => m.OnApplicationFocus, false);
            RealTime += seconds;
            SendToActive(m => m.OnApplicationFocus, true);
            SendToActive(m => m.OnApplicationPause, false);
        }

        // OnApplicationQuit to every behaviour, then PlayerPrefs are saved.
        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.Destroyed && b.Awoken && !b.gameObject.IsAsset)
                {
                    Lifecycle.Call(b, Lifecycle.Of(b).OnApplicationQuit);
                }
            }
            PlayerPrefs.Save();
        }

        // Turns a builder-made object (and its children) into an asset: out of the scene, no lifecycle, not found by
        // FindObjectOfType, kept until Reset; Object.Instantiate makes live copies of it.
        public static void Prefab(GameObject go)
        {
            go.KeptOnLoad = false;
            Lifecycle.MarkAsset(go);
            foreach (GameObject o in Lifecycle.Subtree(go))
            {
                FillDefaults(o);
            }
            Lifecycle.HierarchyChanged(go);
        }

        // What Unity's deserialization of a scene, a prefab or a copy leaves in serialized fields left null.
        internal static void FillDefaults(GameObject go)
        {
            foreach (Component c in go.ComponentList)
            {
                SerializedFields.FillDefaults(c);
            }
        }

        internal static void RegisterObject(GameObject go)
        {
            objects.Add(go);
        }

        internal static void RegisterBehaviour(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Lifecycle.Refresh(behaviour);
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            destroys.Add(new Timed { Due = GameTime + t, Order = ++order, Target = obj });
        }

        internal static void AddInvoke(MonoBehaviour behaviour, string methodName, float time)
        {
            invokes.Add(new Timed
            {
                Due = GameTime + time, Order = ++order, Behaviour = behaviour,
                MethodInfo = Lifecycle.Find(behaviour.GetType(), methodName, Type.EmptyTypes)
            });
        }

        internal static void CancelInvokes(MonoBehaviour behaviour)
        {
            invokes.RemoveAll(i => i.Behaviour == (object)behaviour);
        }

        internal static void LoadScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        private static void CallStarted(Func<Lifecycle.Messages, System.Reflection.MethodInfo> message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.OnEnableCalled && b.Started && !b.Destroyed)
                {
                    Lifecycle.Call(b, message(Lifecycle.Of(b)));
                }
            }
        }

        private static void SendToActive(Func<Lifecycle.Messages, System.Reflection.MethodInfo> message, bool value)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.Destroyed && b.Awoken && b.gameObject.IsLive)
                {
                    Lifecycle.Call(b, message(Lifecycle.Of(b)), value);
                }
            }
        }

        private static List<Timed> TakeDue(List<Timed> list, double now, bool laterFrame)
        {
            List<Timed> due = list.Where(t => now >= t.Due - Epsilon && (!laterFrame || FrameCount > t.Frame))
                .OrderBy(t => t.Due).ThenBy(t => t.Order).ToList();
            return due;
        }

        private static void RunInvokes()
        {
            foreach (Timed invoke in TakeDue(invokes, GameTime, false))
            {
                if (!invokes.Contains(invoke))
                {
                    continue;
                }
                invokes.Remove(invoke);
                if (!invoke.Behaviour)
                {
                    continue;
                }
                Lifecycle.Call(invoke.Behaviour, invoke.MethodInfo);
            }
        }

        private static void RunScheduled()
        {
            foreach (Timed action in TakeDue(scheduled, GameTime, true))
            {
                scheduled.Remove(action);
                try
                {
                    action.Action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static void RunDestroys()
        {
            foreach (Timed destroy in TakeDue(destroys, GameTime, false))
            {
                destroys.Remove(destroy);
                if (destroy.Target is GameObject go)
                {
                    Lifecycle.DestroyNow(go);
                }
                else if (destroy.Target is Component component)
                {
                    Lifecycle.DestroyNow(component);
                }
                else
                {
                    // An asset, such as a texture, is only marked destroyed.
                    destroy.Target.Destroyed = true;
                }
            }
        }

        // The scene's root objects (and their children) destroyed now; those marked DontDestroyOnLoad too if all.
        private static void DestroyRoots(bool all)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.Destroyed && !go.IsAsset && go.transform.parent == null && (all || !go.KeptOnLoad))
                {
                    Lifecycle.DestroyNow(go);
                }
            }
        }

        // Destroys the scene's objects (not those marked DontDestroyOnLoad), runs the scene's builder, fills the
        // serialized fields it left null as Unity's deserialization would, then runs Awake and OnEnable for what it built
        // (deferred while it runs, so it can wire fields first) and raises SceneManager.sceneLoaded.
        private static void LoadPendingScene()
        {
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            DestroyRoots(false);
            ActiveScene = name;
            LevelLoadTime = GameTime;
            int firstBuilt = objects.Count;
            if (scenes.TryGetValue(name, out Action build))
            {
                buildDepth++;
                try
                {
                    build();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                finally
                {
                    buildDepth--;
                }
            }
            else
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build " +
                               "settings");
            }
            foreach (GameObject go in objects.Skip(firstBuilt).ToArray())
            {
                FillDefaults(go);
            }
            foreach (GameObject go in SceneObjects)
            {
                foreach (Component c in go.ComponentList.ToArray())
                {
                    if (c is MonoBehaviour behaviour)
                    {
                        Lifecycle.Refresh(behaviour);
                    }
                }
            }
            SceneManagement.SceneManager.RaiseSceneLoaded(name);
            operation?.Complete();
        }
    }
}
