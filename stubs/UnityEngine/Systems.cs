// A stand-in for the Unity engine: time, input, cursor, log, prefs, screen, application, gizmos and scene loading.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;

        /// <summary>One frame is 1/30 s of real time, scaled.</summary>
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        D = 100,
        E = 101,
        F = 102,
        H = 104,
        Q = 113,
        S = 115,
        W = 119,
        LeftShift = 304,
        Mouse0 = 323,
        Mouse1 = 324
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.held.ContainsKey(key);
        }

        /// <summary>Only in the first frame the key is held.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.held.TryGetValue(key, out int frame) && frame == Engine.FrameCount;
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Held(KeyCode.D) - Held(KeyCode.A);
                case "Vertical": return Held(KeyCode.W) - Held(KeyCode.S);
                case "Mouse X": return Engine.mouseX;
                case "Mouse Y": return Engine.mouseY;
                // An axis name not listed gives 0 in this stub, unlike Unity, which throws an
                // ArgumentException for an axis that is not set up. Horizontal and Vertical also
                // jump straight to -1, 0 or 1 here, without the smoothing Unity applies from its
                // input settings.
                default: return 0;
            }
        }

        static float Held(KeyCode key)
        {
            return GetKey(key) ? 1 : 0;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("log: " + message);
        }

        public static void LogError(object message)
        {
            Engine.Print("error: " + message);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen,
        FullScreenWindow,
        MaximizedWindow,
        Windowed
    }

    public static class Screen
    {
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
    }

    public static class Application
    {
        /// <summary>
        /// This is fixed at true in the stub, whereas Unity reports false in the Editor outside
        /// Play mode.
        /// </summary>
        public static bool isPlaying => true;

        /// <summary>The run ends after this frame.</summary>
        public static void Quit()
        {
            Engine.Quitting = true;
        }
    }

    /// <summary>Editor drawing: does nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads by build index at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Pending(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Windows
{
    /// <summary>src/ only imports this namespace; nothing in it is called.</summary>
    static class Namespace
    {
    }
}
