// Stand-in for Unity's UnityEngine.GameObject: name, tag, active flags (SetActive runs OnEnable/OnDisable down the
// hierarchy), its transform (always a RectTransform) and components (AddComponent runs Awake/OnEnable on an active
// object; GetComponent* match assignable types).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.Attach(this);
            components.Add(transform);
            Engine.RegisterObject(this);
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        // Marked by DontDestroyOnLoad (on root objects).
        internal bool KeptOnLoad { get; set; }

        // A builder-made prefab (Engine.Prefab): out of the scene, no lifecycle.
        internal bool IsAsset { get; set; }

        // Active in the scene: takes part in the lifecycle.
        internal bool IsLive
        {
            get { return !IsAsset && !Destroyed && activeInHierarchy; }
        }

        internal List<Component> ComponentList
        {
            get { return components; }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Lifecycle.HierarchyChanged(this);
        }

        // Set without lifecycle calls (Instantiate's copy).
        internal void SetActiveRaw(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)CreateComponent(typeof(T));
            Engine.ComponentAdded(component);
            return component;
        }

        // A new component of that type on this object, with no lifecycle call yet.
        internal Component CreateComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            components.Add(component);
            component.Attach(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && c.IsAlive)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var result = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && c.IsAlive)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        // Depth first, this object first; objects inactive in the hierarchy are skipped unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            CollectInChildren(result, includeInactive);
            return result.ToArray();
        }

        private void CollectInChildren<T>(List<T> result, bool includeInactive)
        {
            if (!activeInHierarchy && !includeInactive)
            {
                return;
            }
            result.AddRange(GetComponents<T>());
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.CollectInChildren(result, includeInactive);
            }
        }
    }
}
