// Stand-in for the Unity engine: Time (fixed frames), Application (the editor of an Android-target project,
// scene loads), AsyncOperation, Debug and its logger, SystemInfo and Screen.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame is a fixed 1/60 s scaled by timeScale, where Unity measures the real time
        /// the last frame took.
        /// </summary>
        public static float deltaTime { get { return Host.FrameStep * Host.timeScale; } }

        public static float time { get { return (float)Host.gameTime; } }

        public static float realtimeSinceStartup { get { return (float)Host.realTime; } }

        public static int frameCount { get { return Host.frameCount; } }

        public static float timeScale
        {
            get { return Host.timeScale; }
            set { Host.timeScale = value; }
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static bool isEditor { get { return true; } }

        /// <summary>
        /// Always reports the Windows editor, whatever machine runs it; Unity reports the platform
        /// it actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Host.PersistentDataPath);
                return Host.PersistentDataPath;
            }
        }

        /// <summary>
        /// Gives the same folder as persistentDataPath, where Unity gives the game's own data
        /// folder.
        /// </summary>
        public static string dataPath { get { return persistentDataPath; } }

        public static int targetFrameRate
        {
            get { return Host.targetFrameRate; }
            set { Host.targetFrameRate = value; }
        }

        public static string loadedLevelName { get { return Host.loadedLevelName; } }

        // The load happens at the end of the frame (Host.SceneLoader builds the scene).
        public static void LoadLevel(string name)
        {
            Host.RequestLevel(name, null);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var operation = new AsyncOperation();
            Host.RequestLevel(levelName, operation);
            return operation;
        }

        public static void Quit()
        {
            Host.QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public sealed class AsyncOperation
    {
        internal bool isDone;
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        sealed class Logger : ILogger
        {
            public bool logEnabled
            {
                get { return Host.logEnabled; }
                set { Host.logEnabled = value; }
            }
        }

        static readonly ILogger defaultLogger = new Logger();

        public static ILogger logger { get { return defaultLogger; } }

        public static void Log(object message)
        {
            Host.Write(message == null ? "Null" : message.ToString(), false);
        }

        public static void LogError(object message)
        {
            if (Host.logEnabled)
                Host.Error(message == null ? "Null" : message.ToString());
        }
    }

    public static class SystemInfo
    {
        // Stable on one machine: derived from its name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 x 720; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }
    }
}
