// Stand-in for the Unity engine (UnityEngine.Application), written from this project's callers.
namespace UnityEngine
{
    public static class Application
    {
        public static void Quit()
        {
            EngineLoop.Broadcast(Message.OnApplicationQuit);
        }
    }
}
