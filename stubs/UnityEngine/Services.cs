// Stand-in for the Unity engine's services: simulated Time, host-fed Input, Screen, Application,
// PlayerPrefs kept in a file, Debug, Resources of host-registered assets, WWW and the yield
// instructions. Only the members the game's scripts call, plus host-facing setters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.time;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Space }

    public static class Input
    {
        static readonly List<Touch> next = new List<Touch>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>Host-facing: the touch is seen during the next frame.</summary>
        public static void AddTouch(float x, float y, TouchPhase phase)
        {
            next.Add(new Touch { position = new Vector2(x, y), phase = phase });
            touches = next.ToArray();
        }

        /// <summary>Host-facing: the key is down (or up) for the next frame.</summary>
        public static void SetKey(KeyCode key, bool isDown) => (isDown ? down : up).Add(key);

        internal static void EndFrame()
        {
            next.Clear(); down.Clear(); up.Clear();
            touches = new Touch[0];
        }

        internal static void Clear() { EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>This machine's real platform; only a test may set it for itself.</summary>
        public static RuntimePlatform platform { get; set; } = Real();
        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static int targetFrameRate;

        static RuntimePlatform Real() => RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
            : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        internal static void Reset() { platform = Real(); loadedLevelName = string.Empty; }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => Host.pendingLevel = name;
        public static void OpenURL(string url) => Host.Print("OpenURL: " + url);
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    /// <summary>Values kept in a file, so a later run of the program sees them.</summary>
    public static class PlayerPrefs
    {
        static string path = "playerprefs.txt";
        static Dictionary<string, string> values;

        /// <summary>Host-facing: the file the values are kept in.</summary>
        public static string Path
        {
            get => path;
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;

        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllText(path, string.Empty);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString());
        public static void LogWarning(object message) => Host.Print("Warning: " + message);
    }

    public static class Resources
    {
        internal static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();

        /// <summary>Host-facing: makes the asset loadable under the path.</summary>
        public static void Register(string path, Object asset) => assets.Add((path, asset));

        public static Object[] LoadAll(string path) => assets.Where(a => a.path == path).Select(a => a.asset).ToArray();
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal object wait;
        internal bool done;
        internal int frame;
        internal double resumeAt;
    }

    /// <summary>No network here: every load completes at once with nothing loaded.</summary>
    public sealed class WWW
    {
        public WWW(string url) { this.url = url; }
        public string url { get; }
        public Texture2D texture => null;
        public void Dispose() { }
    }
}
