// Stand-in for the engine's static services: Time, Input, Screen, Debug, Application, Resources,
// PlayerPrefs (a plain text file named by $PLAYERPREFS, else memory), Physics, GUI, the asset
// types (placeholders with a name) and the attributes that the scripts carry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Always 0.02 and read-only here, while Unity lets the game set it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static float horizontal, vertical;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// This gives the raw value the host set, and 0 for any other name; Unity can smooth an
        /// axis, and it throws for a name that isn't set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0f;
        }
        internal static void Clear() { down.Clear(); horizontal = vertical = 0; }
        internal static void EndFrame() { down.Clear(); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Application
    {
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static string bundleIdentifier { get { return "com.example.game"; } }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Resources
    {
        /// <summary>
        /// This does nothing; Unity unloads unreferenced assets and returns an operation to wait
        /// on.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS"); } }

        internal static Dictionary<string, string> All
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (!string.IsNullOrEmpty(File) && System.IO.File.Exists(File))
                        foreach (string line in System.IO.File.ReadAllLines(File))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                        }
                }
                return values;
            }
        }
        /// <summary>
        /// Every set writes the file at once, while Unity writes on Save or on quit.
        /// </summary>
        static void Set(string key, string value)
        {
            All[key] = value;
            Save();
        }
        public static void Save()
        {
            if (!string.IsNullOrEmpty(File))
                System.IO.File.WriteAllLines(File, All.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
        }
        public static bool HasKey(string key) { return All.ContainsKey(key); }
        public static void DeleteAll() { All.Clear(); Save(); }
        /// <summary>
        /// Values are kept as text, so a key written by SetString or SetFloat still reads here if
        /// it parses; Unity keeps a type per key and gives the default on a mismatch.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            return All.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return All.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return All.TryGetValue(key, out var v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Physics
    {
        /// <summary>
        /// Only each collider's transform position is measured against the radius, with no shape,
        /// unlike Unity, which tests the collider's volume.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Engine.Live().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.comps.OfType<Collider>())
                .Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
    }

    public class Collision
    {
        internal Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class GUIContent
    {
        public string text, tooltip;
        public GUIContent(string text) : this(text, "") { }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
    }

    public static class GUI
    {
        internal static Vector2? click;
        internal static List<string> labels = new List<string>(), drawing = new List<string>();
        public static GUISkin skin;
        public static string tooltip = "";

        // GUI space: x to the right, y down from the top-left corner.
        static Vector2 Mouse { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }
        public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text)); }
        public static bool Button(Rect position, GUIContent content)
        {
            if (position.Contains(Mouse) && !string.IsNullOrEmpty(content.tooltip)) tooltip = content.tooltip;
            if (!click.HasValue || !position.Contains(click.Value)) return false;
            click = null;
            return true;
        }
        public static void Label(Rect position, string text) { drawing.Add(text); }
        internal static void BeginFrame() { tooltip = ""; drawing = new List<string>(); }
        internal static void EndFrame() { click = null; labels = drawing; }
    }

    public class GUISkin : Object { }
    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        /// <summary>
        /// Only the texture's name is kept; the rect and pivot are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }
    public class AudioClip : Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
