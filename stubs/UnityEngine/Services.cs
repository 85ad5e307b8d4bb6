// Stand-in for the Unity engine: the data folder, PlayerPrefs, JsonUtility, Resources and Social.
// Host calls: Application.persistentDataPath can be set to another folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        /// <summary>
        /// A folder that exists: by default this game's under the user's local application data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zms");
                return Directory.CreateDirectory(dataPath).FullName;
            }
            set { dataPath = value; }
        }
    }

    /// <summary>
    /// Kept in a small file in persistentDataPath, so what one run sets the next run reads.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> Values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Read()
        {
            return Values ??= File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out var value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Read()[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>
    /// A script's public and [SerializeField] fields; a reference to an Object is written as its
    /// instance id.
    /// </summary>
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(object obj)
        {
            var engine = typeof(Object).Assembly;
            var fields = new List<FieldInfo>();
            for (var t = obj.GetType(); t.Assembly != engine; t = t.BaseType)
            {
                fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => Engine.Serialized(f, false)));
            }
            return fields;
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            var json = new Dictionary<string, object>();
            foreach (var field in Fields(obj))
            {
                var value = field.GetValue(obj);
                json[field.Name] = typeof(Object).IsAssignableFrom(field.FieldType)
                    ? new Dictionary<string, int> { ["instanceID"] = value is Object o && o ? o.GetInstanceID() : 0 }
                    : value;
            }
            return JsonSerializer.Serialize(json, new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        /// <summary>
        /// Sets only the fields that the JSON holds; an Object reference becomes the live object
        /// with that id, or null.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            var root = JsonDocument.Parse(json).RootElement;
            foreach (var field in Fields(objectToOverwrite))
            {
                if (!root.TryGetProperty(field.Name, out var value))
                {
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(field.FieldType))
                {
                    Engine.ById.TryGetValue(value.GetProperty("instanceID").GetInt32(), out var found);
                    field.SetValue(objectToOverwrite, found && field.FieldType.IsInstanceOfType(found) ? found : null);
                }
                else
                {
                    field.SetValue(objectToOverwrite, value.Deserialize(field.FieldType));
                }
            }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Every live object of the type that the scene has loaded.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.ById.Values.OfType<T>().Where(o => o).ToArray();
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);
    }

    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}
