// Part of the stand-in for the Unity engine (not Unity API): which fields Unity serializes, for Instantiate's copy and
// JsonUtility. Instance fields that are public or [SerializeField], not readonly or [NonSerialized], of a type Unity
// serializes (primitives, strings, enums, engine objects, the engine's structs, [Serializable] classes and structs of
// the game or the stand-ins, and arrays / lists of these), from the type up to, not including, the engine's base
// classes. FillDefaults gives such fields the values Unity's deserialization leaves instead of null (scene objects,
// prefabs and copies): "" for a string, an empty list or array, a new [Serializable] object.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        internal const BindingFlags Declared =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        internal static List<FieldInfo> Of(Type type)
        {
            lock (cache)
            {
                if (cache.TryGetValue(type, out List<FieldInfo> fields))
                {
                    return fields;
                }
                fields = new List<FieldInfo>();
                var names = new HashSet<string>();
                for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(Declared))
                    {
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && !field.IsInitOnly &&
                            !field.IsNotSerialized && IsSerializable(field.FieldType) && names.Add(field.Name))
                        {
                            fields.Add(field);
                        }
                    }
                }
                cache[type] = fields;
                return fields;
            }
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) ||
                   t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ValueType);
        }

        internal static void FillDefaults(object target)
        {
            FillDefaults(target, 0);
        }

        private static void FillDefaults(object target, int depth)
        {
            if (depth > 7)
            {
                return;
            }
            foreach (FieldInfo field in Of(target.GetType()))
            {
                Type type = field.FieldType;
                object value = field.GetValue(target);
                if (value == null)
                {
                    value = DefaultOf(type);
                    field.SetValue(target, value);
                }
                if (value != null && !type.IsValueType && !(value is string) && !(value is Object) &&
                    !(value is System.Collections.IList))
                {
                    FillDefaults(value, depth + 1);
                }
            }
        }

        // What Unity has in place of null in a serialized field of that type: "" for a string, an empty array, a new
        // object of a type with a parameterless constructor (not an engine object); else null.
        internal static object DefaultOf(Type type)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (typeof(Object).IsAssignableFrom(type) ||
                type.GetConstructor(Declared, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            return Activator.CreateInstance(type, true);
        }

        // A type of .NET or of a library (its [Serializable] mark is not Unity's).
        internal static bool IsLibraryType(Type type)
        {
            string assembly = type.Assembly.GetName().Name;
            return assembly == "mscorlib" || assembly == "netstandard" || assembly.StartsWith("System") ||
                   assembly.StartsWith("Microsoft") || assembly.StartsWith("Newtonsoft");
        }

        internal static bool IsSerializable(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsElement(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsElement(type.GetGenericArguments()[0]);
            }
            return IsElement(type);
        }

        private static bool IsElement(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray || type.IsInterface || type.IsAbstract || typeof(Delegate).IsAssignableFrom(type) ||
                IsLibraryType(type))
            {
                return false;
            }
            return type.IsDefined(typeof(SerializableAttribute), false) ||
                   (type.IsValueType && type.Assembly == typeof(Object).Assembly);
        }
    }
}
