// Stand-in for the Unity engine's runtime services (Time, Debug, Input, KeyCode, PlayerPrefs,
// Application, LayerMask, Resources), written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble;

        /// <summary>Scaled seconds since the start; no time passes at timeScale 0.</summary>
        public static float time { get { return (float)timeAsDouble; } }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        internal static readonly List<string> errors = new List<string>();

        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message)
        {
            errors.Add(Convert.ToString(message));
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            errors.Add(exception.ToString());
            Console.Error.WriteLine(exception);
        }

        /// <summary>
        /// These do nothing here, where Unity draws the lines in the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Space = 32
    }

    public static class Input
    {
        internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }

        /// <summary>True only in the first frame the key is held.</summary>
        public static bool GetKeyDown(KeyCode key) { return held.TryGetValue(key, out int frame) && frame == Time.frameCount; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only int values exist, held in memory until the process ends, where Unity also keeps
        /// floats and strings and writes them to disk.
        /// </summary>
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static void DeleteAll() { ints.Clear(); }
        public static void Save() { }
    }

    public static class Application
    {
        // The app's settings, set once for the project in its build file.
        static string Setting(string key)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetCustomAttributes<AssemblyMetadataAttribute>())
                .FirstOrDefault(m => m.Key == "Application." + key)?.Value ?? "";
        }

        public static string identifier { get { return Setting("identifier"); } }
        public static string version { get { return Setting("version"); } }

        [Obsolete("Use SceneManager.GetActiveScene")]
        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
    }

    public struct LayerMask
    {
        int m_Mask;

        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int mask) { return new LayerMask { m_Mask = mask }; }

        /// <summary>The engine's built-in layers; -1 for a name no layer has.</summary>
        public static int NameToLayer(string layerName)
        {
            // Only the built-in names are known, so a layer the project names itself gives -1
            // here, unlike Unity.
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName);
        }
    }

    /// <summary>
    /// Loads the project's placeholders from the Resources folder beside the game's assembly. A
    /// placeholder "Name.txt" lists the root's components on a plain line ("Rigidbody, AudioSource")
    /// and each child on a "Child: Component, ..." line ("Parent/Child" for deeper ones).
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var asset)) return asset;
            string file = Path.Combine(folder, path + ".txt");
            if (!File.Exists(file)) return null;
            Loop.makingAssets = true;
            try
            {
                var root = new GameObject(Path.GetFileName(path));
                foreach (var raw in File.ReadAllLines(file))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    var target = root;
                    int colon = line.IndexOf(':');
                    if (colon >= 0)
                    {
                        foreach (var part in line.Substring(0, colon).Trim().Split('/'))
                        {
                            var child = target.transform.Find(part);
                            if (child == null)
                            {
                                child = new GameObject(part).transform;
                                child.SetParent(target.transform, false);
                            }
                            target = child.gameObject;
                        }
                        line = line.Substring(colon + 1);
                    }
                    foreach (var name in line.Split(',').Select(n => n.Trim()).Where(n => n.Length > 0))
                    {
                        var type = ComponentType(name);
                        if (type != null) target.AddComponent(type);
                        else Debug.LogWarning("The referenced script (" + name + ") on " + path + " is missing!");
                    }
                }
                return loaded[path] = root;
            }
            finally
            {
                Loop.makingAssets = false;
            }
        }

        static Type ComponentType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }
    }
}
