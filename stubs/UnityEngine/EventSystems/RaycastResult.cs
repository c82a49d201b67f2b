// Stand-in for the Unity engine's UI (UnityEngine.EventSystems.RaycastResult), written from this project's callers.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
    }
}
