// Stand-in for the Unity engine's UI (UnityEngine.UI.Text), written from this project's callers.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        // no text drawing here: nothing reads the alignment back
        public TextAnchor alignment
        {
            set { }
        }

        // No font here: a wide (CJK) glyph is fontSize wide, any other half that; lines wrap at the rect's width.
        public virtual float preferredHeight
        {
            get
            {
                RectTransform rt = rectTransform;
                float width = rt != null ? rt.rect.width : 0f;
                int lines = 0;
                // Tags are always stripped here; Unity measures them as text when richText is off.
                foreach (string line in Regex.Replace(m_Text, "<[^>]*>", "").Split('\n'))
                {
                    float w = 0f;
                    foreach (char c in line)
                    {
                        w += c < 0x2E80 ? m_FontSize * 0.5f : m_FontSize;
                    }
                    lines += width > 0f && w > width ? (int)Math.Ceiling(w / width) : 1;
                }
                return lines * m_FontSize;
            }
        }
    }
}
