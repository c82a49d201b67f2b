// Stand-in for the Unity engine's UI (UnityEngine.UI.Dropdown), written from this project's callers.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;
        private UnityEvent<int> m_OnValueChanged;

        public UnityEvent<int> onValueChanged
        {
            get { return m_OnValueChanged ?? (m_OnValueChanged = new UnityEvent<int>()); }
            set { m_OnValueChanged = value; }
        }

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }

        // The prefabs here carry no option list, so an empty list takes any value.
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = m_Options.Count > 0 ? Mathf.Clamp(value, 0, m_Options.Count - 1) : value;
                if (m_Value == v)
                {
                    return;
                }
                m_Value = v;
                onValueChanged.Invoke(m_Value);
            }
        }
    }
}
