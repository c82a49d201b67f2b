// Stand-in for the Unity engine (UnityEngine.Debug; the log goes to standard error), written from this project's callers.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + Text(message));
        }

        internal static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
