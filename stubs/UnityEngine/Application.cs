/* Part of the stand-in for the Unity engine: Application (paths, reachability and OpenURL as host
   state), Debug with its log callbacks, and their enums. Nothing is printed here. */
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    /// <summary>
    /// Unity also has ReachableViaCarrierDataNetwork, value 1; this stub leaves it out.
    /// </summary>
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static string s_PersistentDataPath, s_StreamingAssetsPath;
        internal static NetworkReachability s_Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        static LogCallback s_Registered;

        public static event LogCallback logMessageReceived;

        public static string persistentDataPath
        {
            get
            {
                // Unlike Unity's per-app folder, this path lies under the system temp folder and
                // is created on every read.
                if (s_PersistentDataPath == null) s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
        }
        public static string streamingAssetsPath => s_StreamingAssetsPath ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static NetworkReachability internetReachability => s_Reachability;

        /// <summary>
        /// Opens nothing, unlike Unity; it only raises Host's URL event.
        /// </summary>
        public static void OpenURL(string url) => Host.RaiseUrlOpened(url);

        [Obsolete("Application.RegisterLogCallback is deprecated. Use Application.logMessageReceived instead.")]
        public static void RegisterLogCallback(LogCallback handler) => s_Registered = handler;

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            s_Registered?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public class Debug
    {
        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) => Application.Log(Text(message), "", LogType.Log);
        public static void LogWarning(object message) => Application.Log(Text(message), "", LogType.Warning);
        public static void LogError(object message) => Application.Log(Text(message), "", LogType.Error);
        public static void LogException(Exception exception) =>
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
    }
}
