// Stand-in for the Unity engine (UnityEngine.Application), written from this project's callers.
namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Report(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static void Quit()
        {
            EngineLoop.Broadcast(MonoBehaviour.OnApplicationQuit);
        }
    }
}
