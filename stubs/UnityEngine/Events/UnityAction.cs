// Stand-in for the Unity engine's UI events (UnityEngine.Events.UnityAction), written from this project's callers.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}
