// Stand-in for the Unity engine (UnityEngine): Time, Input, Screen, Application, PlayerPrefs, Resources, Debug and SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 60f;
        internal static double _time;
        internal static double _unscaledTime;
        internal static float _deltaTime = Step;

        public static float timeScale = 1f;
        public static float deltaTime { get { return _deltaTime; } }
        /// <summary>
        /// unscaledDeltaTime is fixed at one 60th of a second and realtimeSinceStartup follows the
        /// simulated unscaled time, whereas in Unity both come from the real clock.
        /// </summary>
        public static float unscaledDeltaTime { get { return Step; } }
        public static float time { get { return (float)_time; } }
        public static float unscaledTime { get { return (float)_unscaledTime; } }
        public static float realtimeSinceStartup { get { return (float)_unscaledTime; } }
        public static int frameCount { get; internal set; }
    }

    // One finger on the screen's centre, set by EngineLoop.Press/Release; read during the frame.
    public static class Input
    {
        internal static bool _held;
        internal static bool _pressPending;
        private static bool _wasDown;
        private static TouchPhase? _phase;

        internal static void Reset()
        {
            _held = _pressPending = _wasDown = false;
            _phase = null;
        }

        internal static void NextFrame()
        {
            if (_pressPending)
            {
                _phase = TouchPhase.Began;
                _pressPending = false;
                _wasDown = true;
            }
            else if (_wasDown)
            {
                _phase = _held ? TouchPhase.Stationary : TouchPhase.Ended;
                _wasDown = _held;
            }
            else
            {
                _phase = null;
            }
        }

        public static int touchCount
        {
            get { return _phase == null ? 0 : 1; }
        }

        public static Vector3 mousePosition
        {
            // Always the screen's centre here, while Unity reports where the pointer actually is.
            get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); }
        }

        public static Touch GetTouch(int index)
        {
            if (_phase == null || index != 0)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return new Touch { fingerId = 0, position = mousePosition, phase = _phase.Value };
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 ever reads as pressed in this stub; Unity reports the other mouse
            // buttons as well.
            return button == 0 && _phase == TouchPhase.Began;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && (_phase == TouchPhase.Began || _phase == TouchPhase.Stationary);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _phase == TouchPhase.Ended;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here and 640 by 1136 until set, while Unity's Screen.width and height are
        /// read-only and report the real display.
        /// </summary>
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
    }

    public static class Application
    {
        private const string Languages = "af Afrikaans ar Arabic eu Basque be Belarusian bg Bulgarian ca Catalan cs Czech da Danish nl Dutch "
            + "en English et Estonian fo Faroese fi Finnish fr French de German el Greek he Hebrew hu Hungarian is Icelandic "
            + "id Indonesian it Italian ja Japanese ko Korean lv Latvian lt Lithuanian nb Norwegian nn Norwegian no Norwegian "
            + "pl Polish pt Portuguese ro Romanian ru Russian sr SerboCroatian hr SerboCroatian sh SerboCroatian sk Slovak "
            + "sl Slovenian es Spanish sv Swedish th Thai tr Turkish uk Ukrainian vi Vietnamese";

        public static bool isPlaying
        {
            // Always true in this stub, unlike Unity, where it is false in the editor outside play
            // mode.
            get { return true; }
        }

        /// <summary>
        /// A relative folder under the working directory here, while Unity gives a per-user data
        /// folder of the platform.
        /// </summary>
        public static string persistentDataPath { get; internal set; } = "./save";

        // From the process's UI culture, e.g. "ja-JP" gives Japanese and "zh-TW" ChineseTraditional.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string[] parts = CultureInfo.CurrentUICulture.Name.ToLowerInvariant().Split('-');
                if (parts[0] == "zh")
                {
                    if (parts.Length == 1)
                    {
                        return SystemLanguage.Chinese;
                    }
                    bool traditional = Array.Exists(parts, p => p == "hant" || p == "tw" || p == "hk" || p == "mo");
                    return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                string[] words = Languages.Split(' ');
                for (int i = 0; i < words.Length; i += 2)
                {
                    if (words[i] == parts[0])
                    {
                        return Enum.Parse<SystemLanguage>(words[i + 1]);
                    }
                }
                return SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url)
        {
            // Only reported here; Unity hands the URL to the system to open.
            EngineLoop.Report("OpenURL " + url);
        }
    }

    // Kept in PlayerPrefs.txt under Application.persistentDataPath, one "type<TAB>key<TAB>value"
    // line per key (i int, f float, s string), rewritten on every change.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        internal static void Load()
        {
            _values.Clear();
            if (!File.Exists(FilePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] f = line.Split('\t');
                if (f.Length != 3)
                {
                    continue;
                }
                string key = Unescape(f[1]);
                string value = Unescape(f[2]);
                if (f[0] == "i")
                {
                    _values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                }
                else if (f[0] == "f")
                {
                    _values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                }
                else
                {
                    _values[key] = value;
                }
            }
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in _values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    c = n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static void Set(string key, object value)
        {
            // Each change goes to disk at once here, while Unity keeps changes in memory until
            // Save is called or the application quits.
            _values[key] = value;
            Save();
        }

        private static T Get<T>(string key, T defaultValue)
        {
            return _values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            _values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            _values.Clear();
            Save();
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            // Only assets placed in the dictionary are found, whereas Unity loads from the
            // project's Resources folders.
            return _assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Writes to standard error, whereas Unity writes to its console and log file.
            Console.Error.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + (message ?? "Null"));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + (message ?? "Null"));
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }

        // Lines are drawn in the editor's scene view only; outside it there is nothing to draw on.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f)
        {
        }
    }

    public static class SystemInfo
    {
        // The machine's product name where the system reports one, else the host name.
        public static string deviceModel
        {
            get
            {
                const string dmi = "/sys/class/dmi/id/product_name";
                return File.Exists(dmi) ? File.ReadAllText(dmi).Trim() : Environment.MachineName;
            }
        }
    }
}
