// Stand-in for the Unity engine (UnityEngine.Screen: a fixed phone screen), written from this project's callers.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }
}
