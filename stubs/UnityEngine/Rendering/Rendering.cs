// Stand-in for the Unity engine (the UnityEngine.Rendering namespace: one file has it in a using and calls nothing from it), written from this project's callers.
namespace UnityEngine.Rendering
{
    internal static class NamespaceMarker
    {
    }
}
