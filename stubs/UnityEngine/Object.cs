// Stand-in for Unity's UnityEngine.Object: the base of engine objects, with Unity's null semantics (a destroyed object,
// or a component made with `new` and never added to a GameObject, compares equal to null and is false as a bool),
// name, Destroy (at the end of the frame), DontDestroyOnLoad, Instantiate (a deep copy of the GameObject
// hierarchy, see ObjectCopier) and FindObjectOfType.
namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId;

        private readonly int instanceId = ++nextInstanceId;
        private string objectName = "";

        public string name
        {
            get { return GetName(); }
            set { objectName = value; }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        // Destroyed objects and components that belong to no GameObject are "null" to the game's code.
        internal virtual bool IsAlive
        {
            get { return !Destroyed; }
        }

        internal bool Destroyed { get; set; }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return !IsAlive;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || !a.IsAlive;
            bool bNull = ReferenceEquals(b, null) || !b.IsAlive;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && o.IsAlive;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // Destroyed at the end of the frame in which t (game time) has passed: OnDisable, then OnDestroy.
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null))
            {
                return;
            }
            Engine.QueueDestroy(obj, t);
        }

        // A GameObject, or a component's GameObject, is kept when a scene is loaded (the mark is on its root object).
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component component)
            {
                go = component.gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.KeptOnLoad = true;
            }
        }

        // A copy under parent, keeping the original's local position, rotation and scale.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return ObjectCopier.Copy(original, parent);
        }

        // The first component of type T on an active object of the scene.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.ComponentList)
                {
                    if (c is T t)
                    {
                        return t;
                    }
                }
            }
            return null;
        }
    }
}
