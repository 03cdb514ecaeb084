// Part of the stand-in for the Unity engine (not Unity API): the MonoBehaviour lifecycle. Unity's messages (Awake,
// OnEnable, Start, Update, ...) are found by name through reflection, private ones included, from the runtime type up
// through its base classes (cached per type). Refresh brings a behaviour to the state its object and its enabled flag
// call for; an exception in a message is printed and the caller goes on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy;
            public MethodInfo OnApplicationPause, OnApplicationFocus, OnApplicationQuit;
        }

        private static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
        private static readonly Type[] NoArgs = new Type[0];
        private static readonly Type[] BoolArg = { typeof(bool) };

        internal static Messages Of(MonoBehaviour behaviour)
        {
            Type type = behaviour.GetType();
            if (!cache.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = Find(type, "Awake", NoArgs),
                    OnEnable = Find(type, "OnEnable", NoArgs),
                    Start = Find(type, "Start", NoArgs),
                    FixedUpdate = Find(type, "FixedUpdate", NoArgs),
                    Update = Find(type, "Update", NoArgs),
                    OnDisable = Find(type, "OnDisable", NoArgs),
                    OnDestroy = Find(type, "OnDestroy", NoArgs),
                    OnApplicationPause = Find(type, "OnApplicationPause", BoolArg),
                    OnApplicationFocus = Find(type, "OnApplicationFocus", BoolArg),
                    OnApplicationQuit = Find(type, "OnApplicationQuit", NoArgs),
                };
                cache[type] = m;
            }
            return m;
        }

        // The first method of that name and parameters, from the runtime type up (any access).
        internal static MethodInfo Find(Type type, string name, Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, SerializedFields.Declared, null, parameters, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        // Calls the method (none: nothing); an exception is printed.
        internal static void Call(MonoBehaviour behaviour, MethodInfo method, params object[] args)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Awake once when the object is first active in the scene, then OnEnable / OnDisable as the object's activity
        // and enabled change. Nothing while a scene builder runs (Engine.Building); coroutines stop when the object is
        // no longer active.
        internal static void Refresh(MonoBehaviour behaviour)
        {
            GameObject go = behaviour.gameObject;
            if (go == null || behaviour.Destroyed || Engine.Building)
            {
                return;
            }
            if (go.IsLive && !behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Call(behaviour, Of(behaviour).Awake);
            }
            bool shouldRun = go.IsLive && behaviour.enabled && behaviour.Awoken && !behaviour.Destroyed;
            if (shouldRun && !behaviour.OnEnableCalled)
            {
                behaviour.OnEnableCalled = true;
                Call(behaviour, Of(behaviour).OnEnable);
            }
            else if (!shouldRun)
            {
                Disable(behaviour);
            }
            if (!go.IsLive)
            {
                Coroutine.StopAll(behaviour);
            }
        }

        // OnDisable, if OnEnable has run since the last one.
        private static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour.OnEnableCalled)
            {
                behaviour.OnEnableCalled = false;
                Call(behaviour, Of(behaviour).OnDisable);
            }
        }

        // After SetActive / SetParent / Instantiate: every behaviour of the object and its children, parents first.
        internal static void HierarchyChanged(GameObject go)
        {
            foreach (GameObject o in Subtree(go))
            {
                foreach (Component c in o.ComponentList.ToArray())
                {
                    if (c is MonoBehaviour behaviour && c.gameObject == o)
                    {
                        Refresh(behaviour);
                    }
                }
            }
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            var result = new List<GameObject>();
            AddSubtree(go.transform, result);
            return result;
        }

        private static void AddSubtree(Transform t, List<GameObject> result)
        {
            result.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
            {
                AddSubtree(t.GetChild(i), result);
            }
        }

        internal static void MarkAsset(GameObject go)
        {
            foreach (GameObject o in Subtree(go))
            {
                o.IsAsset = true;
            }
        }

        // Destroys the object and its children now: OnDisable, then OnDestroy (for behaviours that had their Awake),
        // then they are null to the code.
        internal static void DestroyNow(GameObject go)
        {
            if (go.Destroyed)
            {
                return;
            }
            List<GameObject> objects = Subtree(go);
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
            {
                foreach (Component c in o.ComponentList)
                {
                    if (c is MonoBehaviour b)
                    {
                        behaviours.Add(b);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                Disable(b);
            }
            foreach (MonoBehaviour b in behaviours)
            {
                Coroutine.StopAll(b);
                Engine.CancelInvokes(b);
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.Awoken && !b.Destroyed)
                {
                    Call(b, Of(b).OnDestroy);
                }
            }
            Transform parent = go.transform.parent;
            if (parent != null)
            {
                parent.RemoveChildRaw(go.transform);
            }
            foreach (GameObject o in objects)
            {
                MarkDestroyed(o);
            }
        }

        // The object and its components are null to the code from now on.
        internal static void MarkDestroyed(GameObject go)
        {
            go.Destroyed = true;
            foreach (Component c in go.ComponentList)
            {
                c.Destroyed = true;
            }
        }

        internal static void DestroyNow(Component component)
        {
            if (component.Destroyed || component.gameObject == null)
            {
                return;
            }
            if (component is MonoBehaviour b)
            {
                Disable(b);
                Coroutine.StopAll(b);
                Engine.CancelInvokes(b);
                if (b.Awoken)
                {
                    Call(b, Of(b).OnDestroy);
                }
            }
            component.gameObject.ComponentList.Remove(component);
            component.Destroyed = true;
        }
    }
}
