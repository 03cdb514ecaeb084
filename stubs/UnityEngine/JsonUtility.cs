// Stand-in for Unity's UnityEngine.JsonUtility, through Newtonsoft.Json: the fields Unity serializes (public ones and
// [SerializeField] private ones, of serializable types; no properties), nested [Serializable] classes, lists and arrays.
// A null string, list, array or [Serializable] object is written as Unity writes it: "", [], or an object of default
// values. FromJson creates the object with its constructor, so fields missing from the text keep their initial values.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                foreach (FieldInfo field in SerializedFields.Of(objectType))
                {
                    if (!typeof(Object).IsAssignableFrom(field.FieldType))
                    {
                        members.Add(field);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                property.ValueProvider = new NotNullValue(property.ValueProvider, ((FieldInfo)member).FieldType);
                return property;
            }
        }

        private sealed class NotNullValue : IValueProvider
        {
            private readonly IValueProvider inner;
            private readonly Type type;

            public NotNullValue(IValueProvider inner, Type type)
            {
                this.inner = inner;
                this.type = type;
            }

            public object GetValue(object target)
            {
                return inner.GetValue(target) ?? SerializedFields.DefaultOf(type);
            }

            public void SetValue(object target, object value)
            {
                inner.SetValue(target, value);
            }
        }

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver { IgnoreSerializableInterface = true },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonConvert.SerializeObject(obj, Formatting.None, Settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }
    }
}
