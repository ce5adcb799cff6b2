// Stand-in for the Unity engine: Time, Input, KeyCode, Screen, Application, PlayerPrefs, Debug, Resources, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t;
        public static float time => (float)t;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static float GetAxis(string n) => axes.TryGetValue(n, out var v) ? v : 0f;
        public static void Press(KeyCode k) => down.Add(k); // host's part
        public static void SetAxis(string n, float v) => axes[n] = v; // host's part
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static bool quit; // host's part
        public static int targetFrameRate { set => Debug.Log("Application.targetFrameRate = " + value); }
        public static void Quit() { quit = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only, unlike Unity, which saves prefs to disk.
        /// </summary>
        static readonly Dictionary<string, object> d = new Dictionary<string, object>();
        public static int GetInt(string k, int def = 0) => d.TryGetValue(k, out var v) && v is int i ? i : def;
        public static string GetString(string k, string def = "") => d.TryGetValue(k, out var v) && v is string s ? s : def;
        public static void SetInt(string k, int v) => d[k] = v;
        public static void SetString(string k, string v) => d[k] = v;
        public static bool HasKey(string k) => d.ContainsKey(k);
        public static void DeleteKey(string k) => d.Remove(k);
        public static void DeleteAll() => d.Clear();
    }

    public static class Debug
    {
        public static void Log(object m) => Console.Out.WriteLine(m ?? "Null");
        public static void LogError(object m) => Console.Error.WriteLine("Error: " + m);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
    }

    public static class Resources
    {
        /// <summary>
        /// Any path yields a new object named after its last segment, unlike Unity, which returns
        /// null when no asset is there.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string n = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(GameObject)) return Engine.Asset(new GameObject(n)) as T;
            var o = (T)Activator.CreateInstance(typeof(T), true);
            o.name = n;
            return o;
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
