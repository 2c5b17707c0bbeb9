// Stand-in for the Unity engine's services: Time, Debug, PlayerPrefs, Application, Random,
// RenderSettings, GUILayout. Plain and in memory; PlayerPrefs.Save writes the file that Open read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime, unscaledDeltaTime, time, unscaledTime;
    }

    public static class Debug
    {
        // Every line logged, for the host and the tests to read.
        public static readonly List<string> lines = new List<string>();
        public static void Log(object message) { Write(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogError(object message) { Write("Error: " + message); }
        static void Write(string line) { lines.Add(line); Console.WriteLine(line); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        // Stand-in only: reads the saved prefs from path, where Save writes them.
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        }

        public static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(file, lines);
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string v) ? v : defaultValue;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static string loadedLevelName = "";
        public static bool quit;
        // Every URL opened, for the host and the tests to read.
        public static readonly List<string> openedUrls = new List<string>();

        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL " + url); }
        public static void Quit() { quit = true; Debug.Log("Application.Quit"); }

        // Stand-in only: the scenes that the host registers, each built by its action.
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static string loading;

        // Loads a scene: every root object not kept with DontDestroyOnLoad is destroyed, then, at
        // the end of the frame, the scene registered under that name is built.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
            foreach (GameObject go in Scene.Roots())
                if (!go.persistent) Object.Destroy(go);
            loading = name;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Mathf { public static float Min(float a, float b) { return a < b ? a : b; } }

    public static class RenderSettings { public static Material skybox; }

    public static class GUILayout { public static bool Button(string text) { return false; } }
}
