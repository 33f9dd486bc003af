// A stand-in for the Unity engine: the application, PlayerPrefs, JSON and the Android bridge.
// This machine has no device: the data folder is set from GAME_DATA_PATH, and the Android
// activity's files folder is that same folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>GAME_DATA_PATH, or the folder "game-data" beside the working directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (Engine.DataPath == null)
                {
                    string setting = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    Engine.DataPath = Path.GetFullPath(string.IsNullOrEmpty(setting) ? Path.Combine("..", "game-data") : setting);
                }
                Directory.CreateDirectory(Engine.DataPath);
                return Engine.DataPath;
            }
        }

        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
        public static void Quit() { Engine.QuitCalled = true; }
    }

    /// <summary>Kept in PlayerPrefs.json in the data folder, beside the saves.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> values = new Dictionary<string, int>();

        static Dictionary<string, int> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (loadedFrom != file)
            {
                loadedFrom = file;
                values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }
        public static void SetInt(string key, int value) { Values()[key] = value; Save(); }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void Save()
        {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(Values()));
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string path;
        internal AndroidJavaObject(string path) { this.path = path; }

        /// <summary>getFilesDir() answers a File of the data folder; getCanonicalPath/getAbsolutePath its path.</summary>
        public T Call<T>(string methodName)
        {
            if (methodName == "getFilesDir") return (T)(object)new AndroidJavaObject(Application.persistentDataPath);
            return (T)(object)path;
        }

        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(null); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Tears the scene down and builds it again at the end of this frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem instance;
        public static EventSystem current
        {
            get
            {
                if (instance == null) instance = new GameObject("EventSystem").AddComponent<EventSystem>();
                return instance;
            }
        }
        /// <summary>The UI control last selected; nothing here selects one, so it stays empty.</summary>
        public GameObject currentSelectedGameObject;
        public bool IsPointerOverGameObject() { return false; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
