// Stand-in for the Unity engine: Time, Input, Application, Screen, Debug, PlayerPrefs and
// Resources. Members marked "host" are for the program that hosts the game (the example, tests).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time
        {
            get { return Player.time; }
        }

        public static float deltaTime
        {
            get { return Player.FrameTime; }
        }

        /// <summary>
        /// Gives the same frame time as deltaTime, while Unity's fixedDeltaTime is a separate
        /// physics step that the game can set.
        /// </summary>
        public static float fixedDeltaTime
        {
            get { return Player.FrameTime; }
        }

        /// <summary>
        /// Always 1 and read-only here, while Unity lets the game set timeScale to slow down, speed
        /// up or pause time.
        /// </summary>
        public static float timeScale
        {
            get { return 1f; }
        }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<int> mouseDown = new HashSet<int>();
        private static readonly HashSet<int> mouseUp = new HashSet<int>();
        private static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        public static Vector3 acceleration { get; set; }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseUp.Contains(button);
        }

        // host: a key pressed down in the next frame
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        // host: a mouse button going down (true) or up (false) in the next frame
        public static void SetMouseButton(int button, bool down)
        {
            (down ? mouseDown : mouseUp).Add(button);
        }

        // host: the touches on the screen until changed
        public static void SetTouches(params Touch[] current)
        {
            touches = current;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown.Clear();
            mouseUp.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        // host-settable: true runs as the editor's play mode
        public static bool isEditor { get; set; }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static string productName { get; set; } = "City2017";

        /// <summary>
        /// Only logs the URL, and nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        internal static void Log(string message, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        // host-settable
        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;

        /// <summary>
        /// Echoes the host-set window size, while Unity reports the desktop's resolution, which can
        /// differ from the window in windowed mode.
        /// </summary>
        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height }; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }

        /// <summary>
        /// Draws nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        private static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Log(text, string.Empty, type);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string path;

        // host: a file that keeps the prefs between runs; naming it loads what it holds
        public static string file
        {
            get { return path; }
            set
            {
                path = value;
                if (path == null || !File.Exists(path))
                    return;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3)
                        continue;
                    if (parts[0] == "int")
                        values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                    else if (parts[0] == "float")
                        values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                    else
                        values[parts[1]] = parts[2];
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        public static void Save()
        {
            if (path == null)
                return;
            File.WriteAllLines(path, values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Every Set, and DeleteAll too, rewrites the whole file at once, while Unity keeps changes
        /// in memory until Save is called or the application quits.
        /// </summary>
        private static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // host: what Resources holds under a path (prefabs are engine data the host makes)
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        /// <summary>
        /// Completes at once, so the request is already done when returned. A missing path or an
        /// asset of another type gives a null asset. Unity loads over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            assets.TryGetValue(path, out Object asset);
            return new ResourceRequest { asset = asset != null && type.IsInstanceOfType(asset) ? asset : null, isDone = true };
        }

        internal static void Clear()
        {
            assets.Clear();
        }
    }
}
