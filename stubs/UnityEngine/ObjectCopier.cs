// Part of the stand-in for the Unity engine (not Unity API): Object.Instantiate's copy. A new GameObject for each
// object of the hierarchy (same names, root "(Clone)" as in Unity, active flags, tags, transforms), a new component of
// each type (its constructor and field initializers run), then the fields Unity serializes copied (SerializedFields):
// references to objects and components of the copied hierarchy point at their copies, lists and arrays are copied,
// [Serializable] objects deep-copied, and delegates bound to copied objects re-bound to the copies, as Unity's
// persistent listeners are. The copy goes under the given parent with the original's local position, rotation and
// scale; Awake / OnEnable then run for it if it is active in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ObjectCopier
    {
        private static readonly MethodInfo CloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            if (!source)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var components = new List<Component>();
            GameObject copy = CopyTree(source, null, map, components);
            foreach (Component from in components)
            {
                object to = map[from];
                foreach (FieldInfo field in SerializedFields.Of(from.GetType()))
                {
                    field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
            }
            foreach (GameObject o in Lifecycle.Subtree(copy))
            {
                Engine.FillDefaults(o);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.SetParentRaw(parent, false);
            }
            Lifecycle.HierarchyChanged(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<object, object> map,
            List<Component> components)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (parent != null)
            {
                to.SetParentRaw(parent.transform, false);
            }
            copy.SetActiveRaw(source.activeSelf);
            foreach (Component c in source.ComponentList)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component added = copy.CreateComponent(c.GetType());
                if (c is Behaviour behaviour)
                {
                    ((Behaviour)added).SetEnabledRaw(behaviour.enabled);
                }
                map[c] = added;
                components.Add(c);
            }
            for (int i = 0; i < from.childCount; i++)
            {
                CopyTree(from.GetChild(i).gameObject, copy, map, components);
            }
            return copy;
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object)
            {
                return Mapped(value, map);
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (value is Delegate d)
            {
                return CopyDelegate(d, map);
            }
            if (!type.IsValueType && map.TryGetValue(value, out object done))
            {
                return done;
            }
            if (value is Array array && type.GetArrayRank() == 1)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (SerializedFields.IsLibraryType(type) || !type.IsDefined(typeof(SerializableAttribute), false) ||
                (type.IsValueType && type.Assembly == typeof(Object).Assembly))
            {
                return value;
            }
            object clone = CloneMethod.Invoke(value, null);
            if (!type.IsValueType)
            {
                map[value] = clone;
            }
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(SerializedFields.Declared))
                {
                    field.SetValue(clone, CopyValue(field.GetValue(value), map));
                }
            }
            return clone;
        }

        private static Delegate CopyDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                object target = Mapped(part.Target, map);
                Delegate copy = ReferenceEquals(target, part.Target)
                    ? part
                    : Delegate.CreateDelegate(part.GetType(), target, part.Method);
                result = Delegate.Combine(result, copy);
            }
            return result;
        }

        // The copy of an engine object of the copied hierarchy, else the value itself.
        private static object Mapped(object value, Dictionary<object, object> map)
        {
            return value is Object && map.TryGetValue(value, out object mapped) ? mapped : value;
        }
    }
}
