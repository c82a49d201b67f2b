// Stand-in for the Unity engine's UI (UnityEngine.UI.Slider), written from this project's callers.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;
        private UnityEvent<float> m_OnValueChanged;

        public UnityEvent<float> onValueChanged
        {
            get { return m_OnValueChanged ?? (m_OnValueChanged = new UnityEvent<float>()); }
        }

        // the range is Unity's default, 0 to 1
        public float value
        {
            set
            {
                float v = Mathf.Clamp01(value);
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
