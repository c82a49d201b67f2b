// Stand-in for the Unity engine's UI (UnityEngine.UI.Dropdown), written from this project's callers.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [SerializeField] private int m_Value;
        private UnityEvent<int> m_OnValueChanged;

        public UnityEvent<int> onValueChanged
        {
            get { return m_OnValueChanged ?? (m_OnValueChanged = new UnityEvent<int>()); }
        }

        // The prefabs here carry no option list, so an empty list takes any value.
        public int value
        {
            set
            {
                if (m_Value == value)
                {
                    return;
                }
                m_Value = value;
                onValueChanged.Invoke(m_Value);
            }
        }
    }
}
