// Stand-in for Unity's UnityEngine.Component: something attached to a GameObject (gameObject, transform, name) with
// the GetComponent* lookups forwarded to its GameObject. A component made with `new` belongs to no GameObject and is
// null to the code, as in Unity.
namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner == null ? null : owner.transform; }
        }

        internal override bool IsAlive
        {
            get { return base.IsAlive && owner != null; }
        }

        internal override string GetName()
        {
            return owner == null ? base.GetName() : owner.name;
        }

        internal virtual void Attach(GameObject go)
        {
            owner = go;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }
    }
}
