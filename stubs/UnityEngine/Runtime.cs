// Stand-in for Unity's runtime services (UnityEngine): Time, Screen, Input, Application, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Unlike Unity, where realtimeSinceStartup follows the wall clock, this stub returns the
        /// sum of the unscaled steps the host passes to Advance, so it does not move between steps
        /// however long they take.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt; deltaTime = dt * timeScale;
            unscaledTime += dt; time += deltaTime; frameCount++;
        }
        internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = unscaledTime = 0; frameCount = 0; }
    }

    public static class Screen
    {
        /// <summary>
        /// Here Screen.width and height are writable fields that stay 800 by 480 until set; in
        /// Unity they are read-only and give the real window or display size.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, Menu = 319
    }

    /// <summary>Input as the host feeds it: the touches of the coming frames, keys held, the mouse.</summary>
    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int i) { return s_Touches[i]; }
        public static bool GetKey(KeyCode k) { return s_Held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return s_Down.Contains(k); }
        public static bool GetKey(string name)
        {
            switch (name)
            {
                case "up": return GetKey(KeyCode.UpArrow);
                case "down": return GetKey(KeyCode.DownArrow);
                case "left": return GetKey(KeyCode.LeftArrow);
                case "right": return GetKey(KeyCode.RightArrow);
            }
            KeyCode k;
            // A name that is neither one of the four arrow names nor a KeyCode member gives false
            // here, where Unity's Input.GetKey(string) throws an ArgumentException.
            return Enum.TryParse(name, true, out k) && GetKey(k);
        }

        /// <summary>The host: the touches that the next frames see (an empty call lifts every finger).</summary>
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = touches;
            if (touches.Length > 0) mousePosition = touches[0].position;
        }
        /// <summary>The host: a key pressed (down for one frame, held until released) or released.</summary>
        public static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed) { if (s_Held.Add(k)) s_Down.Add(k); }
            else s_Held.Remove(k);
        }
        internal static void EndFrame()
        {
            s_Down.Clear();
            // a touch that began is moving or resting after its first frame; an ended one is gone
            List<Touch> next = new List<Touch>();
            foreach (Touch t in s_Touches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                Touch n = t;
                // Only Began is changed, so a touch left in Moved stays Moved on later frames with
                // a zero delta, where Unity reports a finger that did not move as Stationary.
                if (n.phase == TouchPhase.Began) n.phase = TouchPhase.Stationary;
                n.deltaPosition = Vector2.zero;
                next.Add(n);
            }
            s_Touches = next.ToArray();
        }
        internal static void Reset() { s_Touches = new Touch[0]; s_Held.Clear(); s_Down.Clear(); mousePosition = Vector3.zero; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // The game is the Android build: the activity stand-in (stubs/Android) is its platform.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        public static bool isPlaying { get { return true; } }
        /// <summary>Set once Quit ran: the host stops its loop.</summary>
        public static bool isQuitting { get; private set; }
        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            foreach (GameObject go in Engine.AllActiveObjects())
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour) Messages.Call(c, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }
        internal static void ResetQuit() { isQuitting = false; }
    }

    public static class Debug
    {
        /// <summary>Where the log goes: standard error unless a host or test sets it.</summary>
        public static TextWriter Output = Console.Error;
        public static void Log(object message) { Output.WriteLine(message); }
        /// <summary>
        /// The context is dropped here; Unity uses it to link the log entry to that object.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        /// <summary>
        /// Unity marks an error by its log type; this stub writes it to Output as plain text with
        /// an "Error: " prefix.
        /// </summary>
        public static void LogError(object message) { Output.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    /// <summary>PlayerPrefs kept in one file, prefs.txt, in the folder named by UNITY_PREFS_DIR
    /// (or ~/.local/share/stealth-game); Save writes it, and it is read back at the next start.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_Folder;
        public static string Folder
        {
            get
            {
                if (s_Folder == null)
                {
                    s_Folder = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR");
                    if (string.IsNullOrEmpty(s_Folder))
                        s_Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "stealth-game");
                }
                return s_Folder;
            }
        }
        static string FilePath { get { return Path.Combine(Folder, "prefs.txt"); } }
        /// <summary>Points the store at another folder and reads what it holds (tests use a temporary folder).</summary>
        public static void UseFolder(string folder) { s_Folder = folder; s_Values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[1]), v = Unescape(p[2]);
                        if (p[0] == "i") s_Values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (p[0] == "f") s_Values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                        else s_Values[key] = v;
                    }
                return s_Values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
        }
        /// <summary>Every key with its value, sorted by key (the host's `prefs`).</summary>
        public static IEnumerable<KeyValuePair<string, object>> All()
        {
            List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>(Values);
            list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
            return list;
        }
    }
}

// Imported by one file of the game and not used: a namespace reaches another assembly only through a type in it.
namespace UnityEngine.SceneManagement { internal static class Imported { } }
