// Stand-in for UnityEngine.JsonUtility, through Newtonsoft.Json: only public fields and
// [SerializeField] ones (no properties, statics, readonly or [NonSerialized] fields), enums as
// numbers, lists read from JSON replacing those a constructor set.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings writing = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
        };

        static readonly JsonSerializerSettings reading = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
        };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, writing);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default;
            return JsonConvert.DeserializeObject<T>(json, reading);
        }

        class FieldResolver : DefaultContractResolver
        {
            /// <summary>
            /// The fields Unity serializes, from the class down to its bases, stopping at the engine's
            /// own object types. References to engine objects are left out (Unity writes only an id).
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var names = new HashSet<string>();
                for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    if (t.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(t)) break;
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                        if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                        if (names.Add(f.Name)) members.Add(f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                property.Ignored = false;
                return property;
            }

            /// <summary>
            /// A parameterless constructor runs, so field initializers hold for missing keys; without one
            /// the object is made uninitialized and then filled.
            /// </summary>
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (objectType.IsValueType) return contract;
                bool hasDefault = objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
                contract.DefaultCreator = hasDefault
                    ? () => Activator.CreateInstance(objectType, true)
                    : () => RuntimeHelpers.GetUninitializedObject(objectType);
                contract.DefaultCreatorNonPublic = false;
                return contract;
            }
        }
    }
}
