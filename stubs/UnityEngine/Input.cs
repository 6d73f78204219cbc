// Part of the stand-in for the Unity engine: Time, Input (driven by the host), KeyCode, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t, levelStart;
        public static float time { get { return (float)t; } }
        public static float timeSinceLevelLoad { get { return (float)(t - levelStart); } }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        // Time is never scaled here, so real time is game time.
        public static float realtimeSinceStartup { get { return (float)t; } }

        internal static void Advance()
        {
            frameCount++;
            // deltaTime is copied from Engine.FrameTime, not measured from elapsed wall-clock time
            // as in Unity, and time advances by that same amount each frame.
            deltaTime = Engine.FrameTime;
            t += deltaTime;
        }
        internal static void Reset()
        {
            t = levelStart = 0; frameCount = 0; deltaTime = 0f;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }

    // The host and tests drive it: Touch (finger down/held at a screen point), Release, PressKey (one frame).
    public static class Input
    {
        static bool held, downPending, upPending, down, up;
        static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }

        public static void Touch(Vector2 screenPos)
        {
            mousePosition = new Vector3(screenPos.x, screenPos.y, 0f);
            if (!held) { held = true; downPending = true; }
        }
        public static void Release() { if (held) { held = false; upPending = true; } }
        public static void PressKey(KeyCode k) { pendingKeys.Add(k); }

        internal static void BeginFrame()
        {
            down = downPending; downPending = false;
            up = upPending; upPending = false;
            keys = pendingKeys; pendingKeys = new HashSet<KeyCode>();
        }
        internal static void Reset()
        {
            held = downPending = upPending = down = up = false;
            pendingKeys.Clear(); keys.Clear(); mousePosition = Vector3.zero;
        }

        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always read false here; Unity also reports
        /// right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    // Log lines go to stdout; Logged keeps them (cleared by Engine.Reset).
    public static class Debug
    {
        public static readonly List<string> Logged = new List<string>();
        static void Write(string line) { Logged.Add(line); Console.WriteLine(line); }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception e) { Write("Exception: " + e); }
    }

    // Saved to a text file after every change: env var MELVANIA_PREFS, default "PlayerPrefs.txt" in the
    // working folder; FilePath may be set (tests), which reloads from the new file.
    public static class PlayerPrefs
    {
        static string path = Environment.GetEnvironmentVariable("MELVANIA_PREFS") ?? "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        public static string FilePath { get { return path; } set { path = value; values = null; } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(path)) return values;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]);
                    if (p[0] == "int") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
                    else if (p[0] == "float") values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
                    else values[key] = Unescape(p[2]);
                }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        public static void Save()
        {
            var b = new StringBuilder();
            foreach (var kv in Values)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : kv.Value is int ? ((int)kv.Value).ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value);
                b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(v).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, b.ToString());
        }

        /// <summary>
        /// Every setter writes the whole file to disk at once. Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        static void Set(string key, object v) { Values[key] = v; Save(); }
        static T Get<T>(string key, T def) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : def; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}
