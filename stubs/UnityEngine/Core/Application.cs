// Stand-in for Unity's Application and Debug (engine): platform, paths, quit, URLs and the log, called members only.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    /// <summary>A player on EngineHost.Platform (LinuxPlayer by default), never the editor.</summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised on the main thread for every Debug log (logs from other threads arrive in the next Step).</summary>
        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform => EngineHost.Platform;

        public static bool isEditor => false;

        public static bool isPlaying { get; internal set; }

        /// <summary>
        /// This is always "1.0" here, where Unity returns the version set in the project's player
        /// settings.
        /// </summary>
        public static string version => "1.0";

        public static string persistentDataPath
        {
            get
            {
                string path = EngineHost.PersistentDataPath;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() => EngineHost.QuitRequested = true;

        public static void OpenURL(string url)
        {
            SystemBrowser.Open(url);
        }

        internal static void ResetEvents() => logMessageReceived = null;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (!EngineHost.IsMainThread)
            {
                EngineHost.Context.Post(_ => RaiseLog(condition, stackTrace, type), null);
                return;
            }
            try
            {
                logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.WriteLine($"Exception in a log handler: {e}");
            }
        }
    }

    /// <summary>Logs go to the console and Application.logMessageReceived; errors carry a stack trace.</summary>
    public static class Debug
    {
        /// <summary>A release build; a test may make it a development build.</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) => Write(LogType.Log, message);

        public static void LogWarning(object message) => Write(LogType.Warning, message);

        /// <summary>
        /// The context object is ignored here and in the LogError and LogException overloads that
        /// take one; Unity uses it to highlight that object when the message is selected in the
        /// console.
        /// </summary>
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogError(object message, Object context) => Write(LogType.Error, message);

        public static void LogException(Exception exception) => LogException(exception, null);

        public static void LogException(Exception exception, Object context)
        {
            string condition = $"{exception.GetType().Name}: {exception.Message}";
            Console.WriteLine($"{condition}\n{exception.StackTrace}");
            Application.RaiseLog(condition, exception.StackTrace ?? "", LogType.Exception);
        }

        /// <summary>
        /// This draws nothing, unlike Unity, which draws the ray as a line in the Scene view for
        /// the given duration.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        private static void Write(LogType type, object message)
        {
            string condition = message?.ToString() ?? "Null";
            string stackTrace = type == LogType.Error ? new System.Diagnostics.StackTrace(2, true).ToString() : "";
            Console.WriteLine(type == LogType.Log ? condition : $"{type}: {condition}");
            Application.RaiseLog(condition, stackTrace, type);
        }
    }
}
