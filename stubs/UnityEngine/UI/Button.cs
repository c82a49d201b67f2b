// Stand-in for the Unity engine's UI (UnityEngine.UI.Button), written from this project's callers.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        private UnityEvent m_OnClick;

        public UnityEvent onClick
        {
            get { return m_OnClick ?? (m_OnClick = new UnityEvent()); }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive())
            {
                return;
            }
            onClick.Invoke();
        }
    }
}
