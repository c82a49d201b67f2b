// Stand-in for the Unity engine's UI (UnityEngine.UI.Toggle), written from this project's callers.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [SerializeField] private bool m_IsOn;
        private UnityEvent<bool> m_OnValueChanged;

        public UnityEvent<bool> onValueChanged
        {
            get { return m_OnValueChanged ?? (m_OnValueChanged = new UnityEvent<bool>()); }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive())
            {
                return;
            }
            // The click flips the toggle whatever button eventData names, while Unity's Toggle
            // reacts only to the left button.
            isOn = !isOn;
        }
    }
}
