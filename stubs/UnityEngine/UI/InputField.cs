// Stand-in for the Unity engine's UI (UnityEngine.UI.InputField), written from this project's callers.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] private string m_Text = "";
        private UnityEvent<string> m_OnValueChanged;
        private UnityEvent<string> m_OnEndEdit;

        public UnityEvent<string> onValueChanged
        {
            get { return m_OnValueChanged ?? (m_OnValueChanged = new UnityEvent<string>()); }
        }

        public UnityEvent<string> onEndEdit
        {
            get { return m_OnEndEdit ?? (m_OnEndEdit = new UnityEvent<string>()); }
        }

        public string text
        {
            // The text is write-only here, unlike Unity's, and the value is kept as given, without
            // Unity's single-line or character validation.
            set
            {
                string v = value ?? "";
                if (m_Text == v)
                {
                    return;
                }
                m_Text = v;
                onValueChanged.Invoke(m_Text);
            }
        }
    }
}
