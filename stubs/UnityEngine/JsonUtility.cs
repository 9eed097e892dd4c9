// Stand-in for Unity's JsonUtility: public fields (and [SerializeField] ones) only, handed on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings sSettings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace, // a list field is replaced, not appended to
        };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, sSettings);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        // Like Unity, an empty or broken document is an ArgumentException.
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            try
            {
                // Unity's JsonUtility rejects a top-level array and skips dictionaries and classes
                // without [Serializable]; Newtonsoft here reads and fills all of them.
                return JsonConvert.DeserializeObject(json, type, sSettings);
            }
            catch (JsonException tEx)
            {
                throw new ArgumentException("JSON parse error: " + tEx.Message, tEx);
            }
        }

        // Fields as Unity serializes them: public or [SerializeField], not [NonSerialized]; no properties.
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> tFields = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    List<MemberInfo> tDeclared = new List<MemberInfo>();
                    foreach (FieldInfo tField in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (tField.IsDefined(typeof(NonSerializedAttribute), false) || tField.IsInitOnly) continue;
                        if (tField.IsPublic || tField.IsDefined(typeof(SerializeField), false)) tDeclared.Add(tField);
                    }
                    tFields.InsertRange(0, tDeclared); // base class fields first, as Unity writes them
                }
                return tFields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty tProperty = base.CreateProperty(member, memberSerialization);
                tProperty.Readable = true;
                tProperty.Writable = true;
                return tProperty;
            }
        }
    }
}
