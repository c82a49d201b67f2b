// Stand-in for the Unity engine (UnityEngine.Input and Touch: the phone's touch screen; nothing is pressed except during the host's Tap), written from this project's callers.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static GameObject tapTarget;
        static int pressFrame = -10;

        // Host only: a finger pressed on target on the next frame and lifted on the frame after.
        public static void Tap(GameObject target)
        {
            tapTarget = target;
            pressFrame = Time.frameCount + 1;
        }

        internal static GameObject Tapped
        {
            get { return Pressing || Releasing ? tapTarget : null; }
        }

        static bool Pressing
        {
            get { return Time.frameCount == pressFrame; }
        }

        static bool Releasing
        {
            get { return Time.frameCount == pressFrame + 1; }
        }

        internal static void Clear()
        {
            tapTarget = null;
            pressFrame = -10;
        }

        public static Vector3 mousePosition
        {
            get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Pressing;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && Pressing;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && Releasing;
        }

        public static int touchCount
        {
            get { return Pressing || Releasing ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            Touch t = new Touch();
            t.position = mousePosition;
            return t;
        }
    }
}
