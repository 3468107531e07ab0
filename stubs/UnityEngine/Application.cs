// Stand-in for the Unity engine: Application (levels, platform, quit, log callback) and the
// phone's Handheld calls, which only print a line.
using System;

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
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>The device the player stands in for: a phone, as the game's billing needs.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate = -1;

        /// <summary>The folder where the game keeps its own files (a setting of the host).</summary>
        public static string persistentDataPath = System.IO.Path.GetTempPath();

        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = string.Empty;
        public static bool isPlaying { get { return true; } }

        /// <summary>Set by Quit; the host ends the program when it sees it.</summary>
        public static bool quitRequested { get; internal set; }

        internal static void SetLoadedLevel(int index)
        {
            loadedLevel = index;
            loadedLevelName = "Level" + index.ToString("00");
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        /// <summary>The level is loaded at the end of this frame.</summary>
        public static void LoadLevel(int index)
        {
            EngineLoop.RequestLevel(index);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return EngineLoop.RequestLevel(index);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitRequested = true;
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("Handheld.Vibrate");
        }
    }
}
