/*
 * Unity stand-in: the virtual clock, keys, the screen, the application, PlayerPrefs kept in a file,
 * Resources read from the Resources folder beside the build, and the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Unity's smoothDeltaTime is a smoothed average over recent frames; this stub returns the
        /// raw deltaTime of the last frame.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get; private set; }

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { None, Escape, S, Return, Space }

    public static class Input
    {
        private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        /// <summary>The host presses and lets go a key; scripts see it released during the next frame.</summary>
        public static void Release(KeyCode key) { released.Add(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        internal static void EndFrame() { released.Clear(); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real window or display size; here the width and height are fixed at
        /// 1280 by 720 unless a script assigns them.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class QualitySettings { public static int vSyncCount; }

    public enum RuntimePlatform { OSXEditor, IPhonePlayer, LinuxPlayer, WindowsPlayer }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Unity reports the platform the player actually runs on; this stub always answers
        /// LinuxPlayer.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>Russian where the environment's language says so, English otherwise.</summary>
        public static SystemLanguage systemLanguage
        {
            // Unity reads the operating system's language and can return many languages; this stub
            // reads only LC_ALL, then LANG, and can only give Russian or English, never Unknown.
            get
            {
                string lang = Environment.GetEnvironmentVariable("LC_ALL");
                if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                return lang.StartsWith("ru", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Russian : SystemLanguage.English;
            }
        }

        public static void LoadLevel(string name) { Host.RequestLevel(name); }
        /// <summary>
        /// Unity opens the address in the system browser; this stub only prints it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
        public static void CaptureScreenshot(string file) { Console.WriteLine("[screenshot] " + file + " (no renderer: nothing written)"); }

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            Host.Quit();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
    }

    /// <summary>Kept in a file (PLAYERPREFS_FILE, else PlayerPrefs.txt in the user's data folder), written at every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (!string.IsNullOrEmpty(path)) return path;
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "world-map-game", "PlayerPrefs.txt");
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        /// <summary>Forgets what was read, so that the next call reads the file again (as after a restart).</summary>
        public static void Reload() { values = null; }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        private static string Unescape(string s)
        {
            var b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char n = s[++i];
                b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return b.ToString();
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        private static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue) { return int.TryParse(GetString(key, null), out int v) ? v : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }

        public static float GetFloat(string key, float defaultValue)
        {
            return float.TryParse(GetString(key, null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads the Resources folder beside the build; prefabs are the objects that the host registers.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        private static readonly string[] imageExtensions = { ".png", ".jpg" };

        public static string Folder { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static void Register(string path, Object asset) { registered[path] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        private static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            string dir = System.IO.Path.Combine(Folder, System.IO.Path.GetDirectoryName(path) ?? string.Empty);
            string name = System.IO.Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => System.IO.Path.GetFileNameWithoutExtension(f) == name);
            return file == null ? null : FromFile(file, type);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = System.IO.Path.Combine(Folder, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => FromFile(f, typeof(T))).OfType<T>().ToArray();
        }

        private static Object FromFile(string file, Type type)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(file);
            bool image = imageExtensions.Contains(System.IO.Path.GetExtension(file).ToLowerInvariant());
            if (type == typeof(TextAsset) || (type == typeof(Object) && file.EndsWith(".txt")))
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            // Unity loads the sound data into the clip; this stub gives an empty clip that carries
            // only the name.
            if (type == typeof(AudioClip) || (type == typeof(Object) && file.EndsWith(".wav")))
                return new AudioClip { name = name };
            if (image && (type == typeof(Sprite) || type == typeof(Object)))
            {
                // Unity loads the image's pixels at their real size; this stub makes a blank 1 by
                // 1 texture and sprite whatever the file holds.
                Texture2D texture = new Texture2D(1, 1) { name = name };
                return Sprite.Create(texture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), name);
            }
            if (image && type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            return null;
        }
    }
}
