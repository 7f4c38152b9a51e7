// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file that persists between runs (the
// environment variable PLAYERPREFS_FILE names it), and JsonUtility over public and
// [SerializeField] fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;
        private static string storePath;

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        // Read from the file on first use, and again when the file named changes.
        private static Store Data
        {
            get
            {
                if (store == null || storePath != FilePath)
                {
                    storePath = FilePath;
                    store = File.Exists(storePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(storePath)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Data.ints[key] = value;

        public static void SetFloat(string key, float value) => Data.floats[key] = value;

        public static void SetString(string key, string value) => Data.strings[key] = value;

        /// <summary>
        /// Only this call writes the file. Unity also saves on quit, but here Set calls with no
        /// Save after them are lost when the process ends or when PLAYERPREFS_FILE changes.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Unlike Unity, this does not require a nested field's type to be marked Serializable, so
        /// that type's fields are written and read anyway.
        /// </summary>
        private static IEnumerable<FieldInfo> Fields(Type type) => type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));

        public static string ToJson(object obj) => Write(obj).ToJsonString();

        public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T));

        private static JsonNode Write(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string or int or float or bool:
                    return JsonSerializer.SerializeToNode(value, value.GetType());
                case IList list:
                    return new JsonArray(list.Cast<object>().Select(Write).ToArray());
                default:
                    JsonObject json = new JsonObject();
                    foreach (FieldInfo f in Fields(value.GetType()))
                    {
                        json[f.Name] = Write(f.GetValue(value));
                    }
                    return json;
            }
        }

        // A field missing from the JSON keeps its default: "{}" leaves a list null.
        private static object Read(JsonNode node, Type type)
        {
            if (node == null || type == typeof(string) || type.IsPrimitive)
            {
                return node?.Deserialize(type);
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode item in node.AsArray())
                {
                    list.Add(Read(item, type.GetGenericArguments()[0]));
                }
                return list;
            }
            object obj = RuntimeHelpers.GetUninitializedObject(type);
            foreach (FieldInfo f in Fields(type))
            {
                if (node[f.Name] is JsonNode child)
                {
                    f.SetValue(obj, Read(child, f.FieldType));
                }
            }
            return obj;
        }
    }
}
