// Stand-in for Unity's platform services: Time, Application, PlayerPrefs, Screen, Input, Debug, SystemInfo and their enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float delta)
        {
            frameCount++;
            deltaTime = delta;
            time += deltaTime;
        }

        internal static void Clear()
        {
            deltaTime = time = 0f;
            frameCount = 0;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        Vietnamese, Unknown
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        // Every URL the game asked to open, in order.
        public static readonly List<string> OpenedURLs = new List<string>();

        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "RoadToGlory");
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static bool isEditor { get; set; }
        public static int targetFrameRate { get; set; } = -1;

        // Whether the game asked to quit.
        public static bool QuitRequested { get; internal set; }

        public static event LogCallback logMessageReceived;

        public static void OpenURL(string url)
        {
            lock (OpenedURLs)
            {
                OpenedURLs.Add(url);
            }
            Console.WriteLine("[OpenURL] " + url);
        }

        public static void Quit()
        {
            QuitRequested = true;
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    // Kept in PlayerPrefs.json under the persistent data path, read at first use and written on every change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private class Stored
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        var stored = JsonSerializer.Deserialize<Stored>(File.ReadAllText(FilePath));
                        foreach (var p in stored.Ints) values[p.Key] = p.Value;
                        foreach (var p in stored.Floats) values[p.Key] = p.Value;
                        foreach (var p in stored.Strings) values[p.Key] = p.Value;
                    }
                }
                return values;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            lock (typeof(PlayerPrefs))
            {
                return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
            }
        }

        private static void Set(string key, object value)
        {
            lock (typeof(PlayerPrefs))
            {
                if (value == null)
                {
                    Values.Remove(key);
                }
                else
                {
                    Values[key] = value;
                }
                Save();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void DeleteKey(string key) => Set(key, null);

        public static bool HasKey(string key)
        {
            lock (typeof(PlayerPrefs))
            {
                return Values.ContainsKey(key);
            }
        }

        public static void Save()
        {
            lock (typeof(PlayerPrefs))
            {
                var stored = new Stored();
                foreach (var p in Values)
                {
                    if (p.Value is int i) stored.Ints[p.Key] = i;
                    else if (p.Value is float f) stored.Floats[p.Key] = f;
                    else stored.Strings[p.Key] = (string)p.Value;
                }
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(stored));
            }
        }

        internal static void Forget()
        {
            lock (typeof(PlayerPrefs))
            {
                values = null;
            }
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Keys pressed by the host are down for the next frame and up in the frame after; there are no touches.
    public static class Input
    {
        private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch[] touches => new Touch[0];

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void Press(KeyCode key)
        {
            lock (pressed)
            {
                pressed.Add(key);
            }
        }

        internal static void NextFrame()
        {
            lock (pressed)
            {
                up = down;
                down = pressed;
                pressed = new HashSet<KeyCode>();
            }
        }

        internal static void Clear()
        {
            lock (pressed)
            {
                pressed.Clear();
                down.Clear();
                up.Clear();
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.ToString());

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log)
            {
                Console.WriteLine(text);
            }
            else
            {
                Console.Error.WriteLine("[" + type + "] " + (stackTrace ?? text));
            }
            Application.Log(text, stackTrace ?? "", type);
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Headless " + Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
    }
}
