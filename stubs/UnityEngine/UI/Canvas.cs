// Stand-in for the Unity engine's UI (UnityEngine.Canvas), written from this project's callers.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        // a screen space overlay canvas: no camera
        public Camera worldCamera
        {
            get { return null; }
        }
    }
}
