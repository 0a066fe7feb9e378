// Stand-in for the Unity 5 engine's Time, Debug (to the console), Application, SystemInfo and
// Input. Application.dataPath is the game's 002_NetManager folder unless host/ or a test sets it;
// persistentDataPath is a writable folder; the platform is not mobile; a key is down only for the
// frame after Input.PressKey (host/ and tests).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void ResetClock()
        {
            timeScale = 1f;
            deltaTime = time = realtimeSinceStartup = 0f;
        }
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(LogType type, string message, string stackTrace)
        {
            Console.WriteLine(type == LogType.Log ? message : "[" + type + "] " + message);
            if (type == LogType.Exception && stackTrace != null)
            {
                // An exception prints with the first lines of its stack, where the game threw it.
                string[] lines = stackTrace.Split('\n');
                for (int i = 0; i < Math.Min(3, lines.Length); i++) Console.WriteLine("    " + lines[i].Trim());
            }
            Application.LogCallback handler = Application.logMessageReceived;
            if (handler != null) handler(message, stackTrace, type);
        }

        public static void Log(object message) { Write(LogType.Log, Convert.ToString(message), ""); }
        public static void LogWarning(object message) { Write(LogType.Warning, Convert.ToString(message), ""); }
        public static void LogError(object message) { Write(LogType.Error, Convert.ToString(message), Environment.StackTrace); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static LogCallback logMessageReceived;

        static string s_DataPath;
        static string s_PersistentDataPath;

        /// <summary>Raised when Quit is called; host/ ends the run.</summary>
        public static event Action quitting;

        /// <summary>Raised when a level finishes loading, with its name (host/ builds its objects).</summary>
        public static event Action<string> levelLoaded;

        public static bool isMobilePlatform { get { return false; } }

        public static string dataPath
        {
            get
            {
                if (s_DataPath == null) s_DataPath = FindGameFolder();
                return s_DataPath;
            }
            set { s_DataPath = value; }
        }

        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null) s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "NetManagerGame");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        static string FindGameFolder()
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "002_NetManager");
                if (Directory.Exists(candidate)) return candidate;
            }
            return AppContext.BaseDirectory;
        }

        public static void Quit()
        {
            if (quitting != null) quitting();
        }

        /// <summary>
        /// Loads a level: on the next frame every root object not kept by DontDestroyOnLoad is
        /// destroyed and levelLoaded is raised.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            GameObject loader = new GameObject("LevelLoader");
            Object.DontDestroyOnLoad(loader);
            loader.AddComponent<LevelLoader>().m_Level = levelName;
            return loader.GetComponent<LevelLoader>().m_Operation;
        }

        sealed class LevelLoader : MonoBehaviour
        {
            internal string m_Level;
            internal readonly AsyncOperation m_Operation = new AsyncOperation();

            void Update()
            {
                foreach (GameObject root in Engine.Roots())
                {
                    if (!root.m_DontDestroyOnLoad) Engine.DestroyNow(root);
                }
                if (levelLoaded != null) levelLoaded(m_Level);
                Destroy(gameObject);
            }
        }
    }

    public static class SystemInfo
    {
        /// <summary>A stable id for this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                uint hash = 2166136261;
                foreach (char c in Environment.MachineName + Environment.UserName) hash = (hash ^ c) * 16777619;
                return hash.ToString("x8") + "0000000000000000";
            }
        }
    }

    public enum KeyCode { None = 0, Escape = 27, Home = 278 }

    public static class Input
    {
        static KeyCode s_Pressed;
        static KeyCode s_Down;

        /// <summary>A player's key press: GetKeyDown gives true for it during the next frame.</summary>
        public static void PressKey(KeyCode key) { s_Pressed = key; }

        /// <summary>Called by the engine as a frame starts.</summary>
        internal static void NextFrame()
        {
            s_Down = s_Pressed;
            s_Pressed = KeyCode.None;
        }

        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == s_Down; }
        public static Vector3 acceleration { get { return Vector3.zero; } }
    }
}
