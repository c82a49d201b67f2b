// Stand-in for the Unity engine's UI (UnityEngine.EventSystems.EventSystem), written from this project's callers.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                // Unity falls back to another enabled EventSystem instead.
                current = null;
            }
        }
    }
}
