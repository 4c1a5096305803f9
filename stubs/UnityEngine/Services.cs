// Stand-in for the Unity engine, not the engine itself: application and scene loading, time,
// input set by the host, screen, cursor, quality, logging, resources and IMGUI, as plain state.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.GetTempPath();
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static string loadedLevelName { get { return Engine.SceneName(Engine.loadedLevel); } }
        public static void LoadLevel(string name) { Engine.RequestLoad(Engine.Index(name)); }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(Engine.Index(name)); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(index); }
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Output("[quit]");
        }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None, Escape, Space, Return }

    /// <summary>Reads what the host set: an axis holds its value, a button or key is down for one frame.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void PressButton(string name) { down.Add(name); }
        public static void HoldKey(KeyCode key) { keys.Add(key); }
        internal static void EndFrame() { down.Clear(); keys.Clear(); }
        internal static void Clear() { axes.Clear(); EndFrame(); }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }
        public static bool lockCursor { get; set; }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        internal static void Reset() { SetResolution(1920, 1080, true); lockCursor = false; }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        // Nothing is drawn, so there is no cursor image to change.
        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { }
    }

    /// <summary>Six quality levels, 0 to 5.</summary>
    public static class QualitySettings
    {
        internal static int level = 5;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index < 0 ? 0 : index > 5 ? 5 : index; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
    }

    public static class Resources
    {
        /// <summary>What the host registered at that path, else a blank placeholder named by it.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            if (Engine.resources.TryGetValue(path, out var found) && found is T asset) return asset;
            var blank = new T { name = path };
            Engine.resources[path] = blank;
            return blank;
        }
    }

    /// <summary>IMGUI: a button answers true in the frame that the host clicked its label.</summary>
    public static class GUI
    {
        internal static string clicked;
        internal static readonly List<string> drawn = new List<string>();
        public static IEnumerable<string> Drawn { get { return drawn; } }
        public static void Label(Rect position, string text) { drawn.Add("label: " + text); }
        public static bool Button(Rect position, string text)
        {
            drawn.Add("button: " + text);
            return text == clicked;
        }
        public static void Click(string label) { clicked = label; }
        internal static void EndFrame() { clicked = null; }
    }
}
