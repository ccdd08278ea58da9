// Stand-in for the Unity engine (UnityEngine): Time, Input, Screen, Camera, Physics, Debug, Application, PlayerPrefs, device calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// deltaTime is always fixedDeltaTime here, while Unity reports the real interval of the
        /// current frame outside FixedUpdate.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323
    }
    public struct Touch { public Vector2 position; }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool down, up;
        internal static Touch[] t = new Touch[0];
        internal static void Clear() { keys = new HashSet<KeyCode>(); down = up = false; t = new Touch[0]; }
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Only button 0 is tracked, so any other button index always gives false here, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static int touchCount => t.Length;
        public static Touch[] touches => (Touch[])t.Clone();
    }

    public static class Screen
    {
        public static int width { get; set; } = 450;
        public static int height { get; set; } = 800;
    }

    // Orthographic, looking along +z.
    public class Camera : Behaviour
    {
        float? asp;
        public float orthographicSize = 5f;
        public float aspect { get => asp ?? (float)Screen.width / Screen.height; set => asp = value; }
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.objects)
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        internal static Vector3 ToScreen(Camera c, Vector3 w)
        {
            Vector3 p = c ? c.transform.position : Vector3.zero;
            float o = c ? c.orthographicSize : 5f, h = Screen.height / 2f;
            return new Vector3((w.x - p.x) / o * h + Screen.width / 2f, (w.y - p.y) / o * h + h, w.z - p.z);
        }
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 p = transform.position; float h = Screen.height / 2f;
            return new Ray(new Vector3(p.x + (pos.x - Screen.width / 2f) / h * orthographicSize, p.y + (pos.y - h) / h * orthographicSize, p.z), Vector3.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics
    {
        // Boxes of Collider.size around transform.position on active objects with enabled colliders; the nearest hit wins.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            float best = maxDistance; bool any = false;
            foreach (var g in Engine.objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.comps)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    Vector3 ctr = g.transform.position, o = ray.origin, d = ray.direction;
                    // t0 starts at 0, so a ray whose origin is inside a box hits it at distance 0.
                    // Unity's Physics.Raycast does not report colliders that contain the ray
                    // origin.
                    float t0 = 0, t1 = best; bool ok = true;
                    for (int k = 0; k < 3 && ok; k++)
                    {
                        float lo = ctr[k] - col.size[k] / 2, hi = ctr[k] + col.size[k] / 2;
                        if (Math.Abs(d[k]) < 1e-9f) { ok = o[k] >= lo && o[k] <= hi; continue; }
                        float a = (lo - o[k]) / d[k], b = (hi - o[k]) / d[k];
                        if (a > b) (a, b) = (b, a);
                        t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
                        ok = t0 <= t1;
                    }
                    if (!ok || any && t0 >= best) continue;
                    any = true; best = t0;
                    hit = new RaycastHit { point = o + d * t0, distance = t0, collider = col };
                }
            }
            return any;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static readonly object gate = new object();
        static void Put(object m, LogType t)
        {
            string s = m?.ToString() ?? "Null";
            lock (gate)
            {
                Console.WriteLine(t == LogType.Log ? s : t + ": " + s);
                // The stack trace passed to listeners is always empty here, while Unity passes the
                // captured trace.
                Application.Raise(s, "", t);
            }
        }
        public static void Log(object message) => Put(message, LogType.Log);
        public static void LogWarning(object message) => Put(message, LogType.Warning);
        public static void LogError(object message) => Put(message, LogType.Error);
        public static void LogWarningFormat(string format, params object[] args) => Put(string.Format(format, args), LogType.Warning);
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }
    public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string c, string s, LogType t) => logMessageReceived?.Invoke(c, s, t);
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        /// <summary>
        /// Always Android here, whatever the machine the code runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool runInBackground { get; set; }
        public static string loadedLevelName => Host.SceneName;
        public static void LoadLevel(string name)
        {
            if (Host.HasScene(name)) Host.pendingLevel = name;
            else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.QuitRequested = true;
        }
    }

    // Kept in a plain-text file: one "type<TAB>key<TAB>value" line per entry, with \\, \t, \n, \r and other control
    // characters (and surrogates) escaped.
    public static class PlayerPrefs
    {
        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string e && e.Length > 0 ? e : "playerprefs.txt", loaded;
        static Dictionary<string, object> d = new Dictionary<string, object>();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public static string FilePath { get => path; set => path = value; }

        static Dictionary<string, object> D
        {
            get
            {
                if (loaded == path) return d;
                loaded = path;
                d = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        var p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string v = Un(p[2]);
                        d[Un(p[1])] = p[0] == "i" ? int.Parse(v, Inv) : p[0] == "f" ? float.Parse(v, Inv) : (object)v;
                    }
                return d;
            }
        }

        static string Esc(string s)
        {
            var b = new StringBuilder();
            foreach (char c in s)
                if (c == '\\') b.Append("\\\\");
                else if (c == '\t') b.Append("\\t");
                else if (c == '\n') b.Append("\\n");
                else if (c == '\r') b.Append("\\r");
                else if (c < ' ' || c == '\x7f' || char.IsSurrogate(c)) b.Append("\\u").Append(((int)c).ToString("x4"));
                else b.Append(c);
            return b.ToString();
        }

        static string Un(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 == s.Length) { b.Append(c); continue; }
                c = s[++i];
                if (c == 'u' && i + 4 < s.Length) { b.Append((char)Convert.ToInt32(s.Substring(i + 1, 4), 16)); i += 4; }
                else b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        public static void Save()
        {
            var b = new StringBuilder();
            foreach (var kv in D)
            {
                string v = kv.Value is int i ? i.ToString(Inv) : kv.Value is float f ? f.ToString("R", Inv) : (string)kv.Value;
                b.Append(kv.Value is int ? "i" : kv.Value is float ? "f" : "s").Append('\t').Append(Esc(kv.Key)).Append('\t').Append(Esc(v)).Append('\n');
            }
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (dir != null) Directory.CreateDirectory(dir);
            File.WriteAllText(path, b.ToString(), new UTF8Encoding(false));
        }

        public static void DeleteAll() { D.Clear(); Save(); }
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void SetInt(string key, int value) => D[key] = value;
        public static void SetFloat(string key, float value) => D[key] = value;
        public static void SetString(string key, string value) => D[key] = value ?? "";
        public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => D.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[Device] Vibrate");
    }

    public class AndroidJavaClass : IDisposable
    {
        public readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        /// <summary>
        /// Only prints the call, and Dispose does nothing, so no Java code is ever reached.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        public void Dispose() { }
    }
}
