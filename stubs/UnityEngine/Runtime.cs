// Stand-in for the Unity engine (not the engine): time, input, the immediate-mode GUI, saved
// preferences, resources and the log. The host sets the input and the GUI click.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time;
        public static float timeScale = 1;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());

        // The host's side: a held button is down in the first frame it is held.
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void Hold(string name) { if (held.Add(name)) down.Add(name); }
        public static void Release(string name) => held.Remove(name);
        internal static void EndFrame() => down.Clear();
        internal static void Reset() { held.Clear(); down.Clear(); axes.Clear(); }
    }

    public static class GUI
    {
        // The label start of the button the host clicks in this frame.
        public static string clicked;
        /// <summary>
        /// Draws nothing here, unlike Unity, which draws the label.
        /// </summary>
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) => clicked != null && text.StartsWith(clicked);
        public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view, bool horizontal, bool vertical) => scroll;
        public static void EndScrollView(bool handleScrollWheel) { }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and are lost when the process ends, unlike Unity, which
        /// keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static string dataPath = AppContext.BaseDirectory;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// A missing file throws here, unlike Unity, which returns null; any T other than TextAsset
        /// fails the cast.
        /// </summary>
        public static T Load<T>(string path) where T : Object =>
            (T)(Object)new TextAsset { text = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", path + ".xml")) };
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int RandomRange(int min, int max) => random.Next(min, max);
    }
}
