// Stand-in for the Unity engine's UI (UnityEngine.UI.GridLayoutGroup; no layout engine here, it holds its settings), written from this project's callers.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
        [SerializeField] private Vector2 m_Spacing = Vector2.zero;

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }
}
