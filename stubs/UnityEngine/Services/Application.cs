// Stand-in for UnityEngine.Application: the player's settings as settable statics (an Android release player by default), URL opening and quitting recorded for the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string version = "1.0";
        public static string identifier = "com.example.lifesim";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath => EngineHost.DataFolder;

        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested;

        public static event LogCallback logMessageReceived;

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        /// <summary>
        /// Only records and prints the URL; Unity opens it with the system.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Console.WriteLine("[OpenURL] " + url);
        }

        /// <summary>
        /// Only sets a flag and prints; Unity closes the running player.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("[Quit]");
        }
    }
}
