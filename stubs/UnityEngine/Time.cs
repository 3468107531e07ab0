// Stand-in for the Unity engine: Time (scaled game time kept by the player loop), Debug (logs to
// standard output and Application.logMessageReceived), Screen and the yield instructions.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            // deltaTime is not capped here, unlike Unity, which clamps it to
            // Time.maximumDeltaTime, so a long frame passes whole into game time.
            deltaTime = frame * timeScale;
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Debug
    {
        private static void Write(object message, LogType type, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, stackTrace, type);
        }

        public static void Log(object message)
        {
            Write(message, LogType.Log, string.Empty);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error, string.Empty);
        }

        public static void LogException(Exception exception)
        {
            string at = exception.StackTrace == null ? string.Empty : " " + exception.StackTrace.Split('\n')[0].Trim();
            Write(exception.GetType().Name + ": " + exception.Message + at, LogType.Exception, exception.StackTrace);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 640 by 960 here, whereas Unity reports the real screen size.
        /// </summary>
        public static int width = 640;
        public static int height = 960;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    /// <summary>A level load in progress; done once the level is loaded.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
