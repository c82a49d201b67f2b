// Stand-in for the Unity engine's UI (UnityEngine.UI.GridLayoutGroup; no layout engine here, it holds its settings), written from this project's callers.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
        // nothing sets the spacing: Unity's default
        public Vector2 spacing
        {
            get { return Vector2.zero; }
        }
    }
}
