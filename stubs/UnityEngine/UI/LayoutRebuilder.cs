// Stand-in for the Unity engine's UI (UnityEngine.UI.LayoutRebuilder), written from this project's callers.
namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        // No layout engine here: the sizes are those the code sets.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
