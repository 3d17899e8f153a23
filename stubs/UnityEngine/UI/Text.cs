// Stand-in for uGUI's Text: keeps the string, font and size; its preferred width is the sum of the
// font's glyph advances (rich-text tags do not count), widest line first.
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        static readonly Regex s_RichTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

        // The engine's built-in font, which new Text components use.
        static readonly Font s_BuiltinArial = new Font { name = "Arial" };

        [SerializeField] Font m_Font = s_BuiltinArial;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] protected string m_Text = string.Empty;

        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text)) return;
                    m_Text = "";
                    SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                }
            }
        }

        public virtual float preferredWidth
        {
            get
            {
                if (m_Font == null || string.IsNullOrEmpty(m_Text)) return 0f;
                float widest = 0f;
                foreach (var line in s_RichTextTag.Replace(m_Text, "").Split('\n'))
                {
                    float width = 0f;
                    CharacterInfo info;
                    foreach (var ch in line)
                        if (m_Font.GetCharacterInfo(ch, out info, m_FontSize)) width += info.advance;
                    if (width > widest) widest = width;
                }
                return widest;
            }
        }
    }
}
