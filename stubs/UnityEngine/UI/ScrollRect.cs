// Stand-in for the Unity engine's UI (UnityEngine.UI.ScrollRect), written from this project's callers.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        private RectTransform m_Content;
        private RectTransform m_Viewport;
        private float m_VerticalNormalizedPosition = 1f;
        private UnityEvent<Vector2> m_OnValueChanged;

        public UnityEvent<Vector2> onValueChanged
        {
            get { return m_OnValueChanged ?? (m_OnValueChanged = new UnityEvent<Vector2>()); }
        }

        // The prefabs carry no references: the wiring is that of a Scroll View (Viewport/Content).
        public RectTransform content
        {
            get
            {
                if (m_Content == null)
                {
                    Transform t = transform.Find("Viewport/Content");
                    m_Content = t != null ? t.GetComponent<RectTransform>() : null;
                }
                return m_Content;
            }
        }

        public RectTransform viewport
        {
            get
            {
                if (m_Viewport == null)
                {
                    Transform t = transform.Find("Viewport");
                    m_Viewport = t != null ? t.GetComponent<RectTransform>() : GetComponent<RectTransform>();
                }
                return m_Viewport;
            }
        }

        // 1 is the top, 0 the bottom; the content moves up by the part of its height that does not fit in the viewport.
        public float verticalNormalizedPosition
        {
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_VerticalNormalizedPosition == v)
                {
                    return;
                }
                RectTransform c = content;
                if (c != null)
                {
                    float hidden = Mathf.Max(0f, c.rect.height - viewport.rect.height);
                    Vector3 pos = c.localPosition;
                    pos.y += (m_VerticalNormalizedPosition - v) * hidden;
                    c.localPosition = pos;
                }
                m_VerticalNormalizedPosition = v;
                // This fires at once with x always 0; Unity derives the position from the content
                // and fires it in LateUpdate.
                onValueChanged.Invoke(new Vector2(0f, v));
            }
        }
    }
}
