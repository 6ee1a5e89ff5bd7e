// Stand-in for the Unity engine's services (Time, Application, Debug, Input, Screen, Handheld,
// PlayerPrefs, Resources), written from the calls in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>A frame lasts 1/targetFrameRate seconds, 1/30 when unset.</summary>
        public static int targetFrameRate = -1;

        /// <summary>
        /// Unity reports the version set in the player settings. This stub gives the entry
        /// assembly's version, cut to three parts.
        /// </summary>
        public static string version
        {
            get { return (Assembly.GetEntryAssembly() ?? typeof(Application).Assembly).GetName().Version.ToString(3); }
        }

        /// <summary>
        /// Unity reports the platform the game runs on. This stub never gives IPhonePlayer or
        /// Android, only Windows, macOS or, for any other host, Linux.
        /// </summary>
        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>Ends the run at the end of the frame, after OnApplicationQuit.</summary>
        public static void Quit() { Engine.RequestQuit(); }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum KeyCode { Backspace, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    /// <summary>Fed by the start one frame at a time (Engine.PressKey, SetTouch, Tap).</summary>
    public static class Input
    {
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static Touch[] touchList = new Touch[0];
        internal static bool mouseUp;

        // A pressed key is down and up in the same frame.
        public static bool GetKeyDown(string name) { return keys.Contains(name); }
        public static bool GetKeyUp(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }
        /// <summary>
        /// Only the left button (0) can be released here. Any other button number always gives
        /// false.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        internal static void Clear()
        {
            keys.Clear();
            touchList = new Touch[0];
            mouseUp = false;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        /// <summary>A phone held upright unless set otherwise.</summary>
        public static Resolution currentResolution { get; set; } = new Resolution { width = 1080, height = 1920 };
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("[vibrate]"); }
    }

    /// <summary>Ints, floats and strings kept in a plain text file, a line each: type, key, value.</summary>
    public static class PlayerPrefs
    {
        static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        /// <summary>Where the file is; setting it reads the new file at its first use.</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] parts = line.Split(' ', 3);
                        if (parts.Length == 3) values[parts[0] + " " + parts[1]] = parts[2];
                    }
                return values;
            }
        }

        static string Get(string type, string key) { return Values.TryGetValue(type + " " + key, out string v) ? v : null; }

        static void Set(string type, string key, string value)
        {
            foreach (string t in new[] { "int", "float", "string" }) Values.Remove(t + " " + key);
            Values[type + " " + key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get("int", key);
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get("float", key);
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue) { return Get("string", key) ?? defaultValue; }

        public static void SetInt(string key, int value) { Set("int", key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set("float", key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set("string", key, value); }

        /// <summary>
        /// Only this call writes the file here, whereas Unity also writes its prefs to disk when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(p => p.Key + " " + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>A Texture for each file under Resources/path beside the program, in name order.</summary>
        public static Object[] LoadAll(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new Object[0];
            return Directory.GetFiles(folder).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => (Object)new Texture { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}
