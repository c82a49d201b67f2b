// Stand-in for the Unity engine (UnityEngine.TextAnchor, the text alignment that UI.Text holds), written from this project's callers.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        MiddleLeft
    }
}
