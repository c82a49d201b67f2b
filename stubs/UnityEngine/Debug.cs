// Stand-in for the Unity engine (UnityEngine.Debug; the log goes to standard error and to Application.logMessageReceived), written from this project's callers.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log, "");
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning, "");
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error, "");
        }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");
        }

        static void Write(object message, LogType type, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
            Application.Report(text, stackTrace, type);
        }
    }
}
