// Stand-in of the Unity engine (not Unity): time, screen, input, application, logging, preferences, yields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Mouse0 = 323 }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float time { get { return (float)Engine.Now; } }
        public static float timeScale { get; set; } = 1f;
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static float dpi { get { return 132f; } }
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>Input as the host's taps give it: a tap is a left-button release at the screen's middle in its frame.</summary>
    public static class Input
    {
        private static bool tapped;
        internal static void BeginFrame(bool tap) { tapped = tap; }
        /// <summary>
        /// Always the screen's centre; Unity reports the pointer's position.
        /// </summary>
        public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }
        public static bool GetMouseButtonUp(int button) { return button == 0 && tapped; }
        /// <summary>
        /// True only in a tap frame, like GetMouseButtonUp; in Unity it is true on every frame the
        /// button is held.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && tapped; }
        /// <summary>
        /// Always false: no key is ever pressed here.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds."); }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Console.Out.WriteLine("Exception: " + e); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin");
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static bool isPlaying { get { return true; } }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static string version { get { return "1.0"; } }
        public static NetworkReachability internetReachability
        {
            get { return Engine.NetworkReachable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void LoadLevel(string name) { Engine.RequestLevel(name, null); }
        public static void LoadLevel(int index) { LoadLevel(Engine.Levels[index]); }
        public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); Engine.RequestLevel(name, op); return op; }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Engine.Levels[index]); }
        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[engine] open URL: " + url); }
        /// <summary>
        /// Only logs and sets Engine.QuitRequested, and the program goes on here; Unity's Quit ends
        /// the player.
        /// </summary>
        public static void Quit() { Debug.Log("[engine] quit"); Engine.QuitRequested = true; }

        /// <summary>Writes a blank screenshot file: nothing is drawn here.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new Texture2D(1, 1).EncodeToPNG());
            Debug.Log("[engine] screenshot: " + path);
        }
    }

    /// <summary>Preferences kept in a file under persistentDataPath, so a profile survives a restart.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        private static void Put(string key, string value)
        {
            Values[key] = value;
            // Every change is written to the file at once; Unity keeps changes in memory until
            // Save or the application quits.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        private static string Get(string key, char kind)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Put(key, "i:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Put(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Put(key, "s:" + value); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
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
        private readonly Func<bool> done;
        internal Coroutine(Func<bool> done) { this.done = done; }
        internal bool IsDone { get { return done(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Only 0 or 1; Unity reports progress in between while loading.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
    }
}
