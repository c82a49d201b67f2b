// Stand-in for the Unity engine's UI (UnityEngine.EventSystems.PointerEventData), written from this project's callers.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
