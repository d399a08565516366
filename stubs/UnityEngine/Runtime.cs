// Stand-in for Unity's runtime services: Time, Input, Debug (to standard error), Application (OpenURL prints the address;
// the system language comes from a setting), Screen, PlayerPrefs (kept in a file whose path a setting gives), GUI
// buttons, Social with a local leaderboard, and SceneManager (LoadScene rebuilds the registered scene).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static partial class Time
    {
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Members are numbered from 0 in list order. Unity gives KeyCode fixed values (Backspace
        /// 8, Space 32, A 97, and so on), so casts between KeyCode and int do not match Unity.
        /// </summary>
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static partial class Input
    {
        internal static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<int> _buttonsDown = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return _buttonsDown.Contains(button); }
    }

    public static partial class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { EngineHost.Record(exception); }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static partial class Application
    {
        public static int targetFrameRate = -1;

        public static SystemLanguage systemLanguage { get { return EngineHost.SystemLanguage; } }

        public static void OpenURL(string url) { Console.WriteLine("[url] opened " + url); }
    }

    public static partial class Screen
    {
        /// <summary>
        /// Fixed at 640 by 1136. Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
    }

    /// <summary>
    /// Kept in the file that EngineHost.PrefsPath names (written on every change, so saves outlive a run), or in
    /// memory when no path is set.
    /// </summary>
    public static partial class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return _values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return _values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            _values.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            _values[key] = value;
            Save();
        }

        public static void Save()
        {
            if (string.IsNullOrEmpty(EngineHost.PrefsPath))
                return;
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in _values)
            {
                string type = pair.Value is int ? "int" : (pair.Value is float ? "float" : "string");
                string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : pair.Value.ToString();
                text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(EngineHost.PrefsPath, text.ToString());
        }

        internal static void Load()
        {
            _values.Clear();
            if (string.IsNullOrEmpty(EngineHost.PrefsPath) || !File.Exists(EngineHost.PrefsPath))
                return;
            foreach (string line in File.ReadAllLines(EngineHost.PrefsPath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string value = Unescape(parts[2]);
                if (parts[0] == "int")
                    _values[Unescape(parts[1])] = int.Parse(value, CultureInfo.InvariantCulture);
                else if (parts[0] == "float")
                    _values[Unescape(parts[1])] = float.Parse(value, CultureInfo.InvariantCulture);
                else
                    _values[Unescape(parts[1])] = value;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    result.Append(s[i] == 't' ? '\t' : (s[i] == 'n' ? '\n' : s[i]));
                }
                else
                {
                    result.Append(s[i]);
                }
            }
            return result.ToString();
        }
    }

    /// <summary>
    /// Immediate-mode buttons: each frame's OnGUI calls are recorded so the start can list them, and a button whose text
    /// the start clicked answers true once.
    /// </summary>
    public static partial class GUI
    {
        internal static string _pendingClick;
        internal static readonly List<string> _buttons = new List<string>();

        public static bool Button(Rect position, string text)
        {
            _buttons.Add(text);
            if (_pendingClick != text)
                return false;
            _pendingClick = null;
            return true;
        }
    }

    /// <summary>
    /// Unity's Social API over a local board: reported scores are kept per leaderboard id.
    /// </summary>
    public static partial class Social
    {
        internal static readonly Dictionary<string, List<long>> _boards = new Dictionary<string, List<long>>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_boards.ContainsKey(board))
                _boards[board] = new List<long>();
            _boards[board].Add(score);
            Console.WriteLine("[leaderboard] " + board + " received " + score);
            if (callback != null)
                callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            if (_boards.Count == 0)
                Console.WriteLine("[leaderboard] no scores yet");
            foreach (KeyValuePair<string, List<long>> board in _boards)
            {
                long best = 0;
                foreach (long value in board.Value)
                    best = Math.Max(best, value);
                Console.WriteLine("[leaderboard] " + board.Key + " best " + best + " of " + board.Value.Count + " scores");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// Loading is deferred to the start of the next frame, as in Unity: every scene object is destroyed and the scene
    /// is built again by the builder that the start registered for it.
    /// </summary>
    public static partial class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestScene(sceneBuildIndex); }

        public static void LoadScene(string sceneName) { EngineHost.RequestScene(EngineHost.SceneIndex(sceneName)); }

        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.ActiveSceneName, buildIndex = EngineHost.ActiveSceneIndex };
        }
    }
}
