// Stand-in for Unity's engine (UnityEngine.dll): the player's services: input set by the host, time
// from the frames, the screen, this machine's figures, the application, the log and web requests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum KeyCode { Space = 32, Mouse0 = 323, Mouse1 = 324 }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static Vector3 hostMouse, mouse, lastMouse;
        internal static readonly HashSet<KeyCode> hostKeys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> hostAxes = new Dictionary<string, float>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void NextFrame()
        {
            lastKeys = keys;
            keys = new HashSet<KeyCode>(hostKeys);
            lastMouse = mouse;
            mouse = hostMouse;
            axes = new Dictionary<string, float>(hostAxes);
            hostAxes.Clear();
        }

        public static Vector3 mousePosition => mouse;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);
        public static bool anyKeyDown => keys.Any(k => !lastKeys.Contains(k));

        /// <summary>"Mouse X" and "Mouse Y" are the mouse movement of this frame at Unity's default
        /// sensitivity of 0.1 per pixel; other axes are what the host set for this frame.</summary>
        public static float GetAxis(string axis) =>
            axis == "Mouse X" ? (mouse.x - lastMouse.x) * 0.1f :
            axis == "Mouse Y" ? (mouse.y - lastMouse.y) * 0.1f :
            axes.TryGetValue(axis, out var v) ? v : 0;
        public static float GetAxisRaw(string axis) => GetAxis(axis);

        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.frameTime;
        /// <summary>The game's own clock: the seconds of frames run since the program started.</summary>
        public static float realtimeSinceStartup => (float)Engine.time;
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static bool fullScreen, showCursor = true;
    }

    /// <summary>This machine's real figures; it has no graphics device, so those read 0.</summary>
    public static class SystemInfo
    {
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int graphicsMemorySize => 0;
        public static int graphicsShaderLevel => 0;
        public static int processorCount => Environment.ProcessorCount;
    }

    public static class Application
    {
        static readonly List<LogCallback> callbacks = new List<LogCallback>();
        public static bool isPlaying => true;
        public static int loadedLevel => Engine.loadedLevel;
        public static string loadedLevelName => Engine.LevelName(Engine.loadedLevel);

        /// <summary>Clears the level at the end of this frame and has the host build level n.</summary>
        public static void LoadLevel(int index) => Engine.RequestLevel(index);
        public static void Quit() => Engine.quitRequested = true;
        public static float GetStreamProgressForLevel(int levelIndex) => Engine.streamProgress;

        /// <summary>There is no web page around this player, so the script is written to the log.</summary>
        public static void ExternalEval(string script) => Debug.Log("ExternalEval " + script);

        public static void RegisterLogCallback(LogCallback handler)
        {
            callbacks.Clear();
            if (handler != null) callbacks.Add(handler);
        }

        internal static void Log(object message, LogType type, string stack = "")
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(text);
            foreach (var c in callbacks.ToArray()) c(text, stack, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message, LogType.Log);
        public static void LogWarning(object message) => Application.Log(message, LogType.Warning);
        public static void LogError(object message) => Application.Log(message, LogType.Error);
        public static void LogException(Exception e) => Application.Log(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace);
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    /// <summary>A web request. A form is POSTed through the proxy that the http_proxy variable names;
    /// with none set, the machine counts as offline and the request ends with no answer.</summary>
    public sealed class WWW
    {
        readonly Task<string> request;

        public WWW(string url, WWWForm form)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            request = string.IsNullOrEmpty(proxy) ? Task.FromResult("") : Post(url, form, proxy);
        }

        static async Task<string> Post(string url, WWWForm form, string proxy)
        {
            try
            {
                using var client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true });
                client.Timeout = TimeSpan.FromSeconds(30);
                var response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
            catch (Exception) { return ""; }
        }

        public bool isDone => request.IsCompleted;
        public string text => isDone ? request.Result : "";
    }
}
