// Stand-in for the engine's static services: time, screen, input (set by the host each frame),
// saved preferences (in memory; the host loads and saves them), the log, level loading, yield
// instructions and the Android bridge (which only logs the call).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 800;
    }

    public enum TouchPhase { Began, Stationary }

    public enum KeyCode { W, UpArrow }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static bool mouseDown;

        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Count;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        /// <summary>
        /// Always false in this stub; Unity reports whether the key is held down.
        /// </summary>
        public static bool GetKey(KeyCode key) => false;
        /// <summary>
        /// Any name the host has not set gives 0 here, where Unity throws for an axis not set up in
        /// its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Write(message?.ToString() ?? "Null");
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Only 0 or 1, and allowSceneActivation is never read; Unity reports progress while
        /// loading and holds the load while allowSceneActivation is false.
        /// </summary>
        public float progress => isDone ? 1 : 0;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        // The level loads at the end of the frame.
        public static void LoadLevel(string name) => Host.RequestLoad(name, null);

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            Host.RequestLoad(name, operation);
            return operation;
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public class AndroidJavaObject
    {
        protected string className = "";

        public void CallStatic(string methodName, params object[] args) =>
            Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { this.className = className; }
    }
}
