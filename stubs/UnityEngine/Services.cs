// Stand-in for Unity's application services (not the real engine): the data folder, page links,
// PlayerPrefs kept in a file, JsonUtility on System.Text.Json, and scene loading through the
// scenes that the host builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".boxsimulator");

        /// <summary>A folder under the home by default; the host can point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath).FullName;
            set => dataPath = value;
        }

        /// <summary>Nothing is opened: the address is reported to the host.</summary>
        public static event Action<string> urlOpened;

        public static void OpenURL(string url) => urlOpened?.Invoke(url);
    }

    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != file)
                {
                    file = path;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(path)) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(values));
    }

    /// <summary>
    /// Public fields and [SerializeField] private fields; enums as numbers; a null object of a
    /// [Serializable] class is written as a new default instance; reading replaces lists and
    /// arrays and keeps a field's value when its key is missing.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>How the host's asset loader finds an asset that a field refers to by name.</summary>
        public static Func<Type, string, Object> referenceResolver;

        public static string ToJson(object obj) => Write(obj, obj.GetType()).ToJsonString();

        public static T FromJson<T>(string json)
        {
            var obj = Activator.CreateInstance<T>();
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            ReadFields(JsonNode.Parse(json).AsObject(), objectToOverwrite);

        static IEnumerable<FieldInfo> Fields(Type type) =>
            type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))));

        static Type ElementType(Type type) =>
            type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;

        static bool IsObject(Type type) => type.IsClass && type != typeof(string) && !typeof(Object).IsAssignableFrom(type);

        static JsonNode Write(object value, Type type)
        {
            if (value is Object asset)
                return asset.name;
            var element = ElementType(type);
            if (element != null)
                return new JsonArray(((IEnumerable)value ?? Array.Empty<object>()).Cast<object>().Select(v => Write(v, element)).ToArray());
            if (!IsObject(type))
                return JsonSerializer.SerializeToNode(value, type);
            value ??= Activator.CreateInstance(type);
            var node = new JsonObject();
            foreach (var field in Fields(type))
                node[field.Name] = Write(field.GetValue(value), field.FieldType);
            return node;
        }

        static object Read(JsonNode node, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
                return referenceResolver(type, node.GetValue<string>());
            var element = ElementType(type);
            if (element != null)
            {
                var items = node.AsArray().Select(n => Read(n, element)).ToArray();
                var list = type.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Length; i++)
                    if (type.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            if (!IsObject(type))
                return node.Deserialize(type);
            var obj = Activator.CreateInstance(type);
            ReadFields(node.AsObject(), obj);
            return obj;
        }

        static void ReadFields(JsonObject node, object target)
        {
            foreach (var field in Fields(target.GetType()))
                if (node.TryGetPropertyValue(field.Name, out var value))
                    field.SetValue(target, Read(value, field.FieldType));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scenes by name, each built by the host.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => PlayerLoop.sceneToLoad = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
