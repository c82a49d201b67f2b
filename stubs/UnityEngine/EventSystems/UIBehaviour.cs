// Stand-in for the Unity engine's UI (UnityEngine.EventSystems.UIBehaviour, the base of the UI components), written from this project's callers.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
