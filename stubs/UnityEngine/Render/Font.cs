// Stand-in for Unity's Font and CharacterInfo (used by TextMesh and by uGUI's Text): glyph metrics
// without a font file. A full-width (CJK) character advances by the font size, any other printable
// character by half of it.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        // Glyphs need no texture here; every character is always available.
        public void RequestCharactersInTexture(string characters, int size) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { advance = Advance(ch, size) };
            return true;
        }

        static int Advance(char ch, int size)
        {
            if (char.IsControl(ch)) return 0;
            bool wide = (ch >= '\u1100' && ch <= '\u115F') || (ch >= '\u2E80' && ch <= '\uA4CF') || (ch >= '\uAC00' && ch <= '\uD7A3')
                || (ch >= '\uF900' && ch <= '\uFAFF') || (ch >= '\uFE30' && ch <= '\uFE4F') || (ch >= '\uFF00' && ch <= '\uFF60') || (ch >= '\uFFE0' && ch <= '\uFFE6');
            return wide ? size : (size + 1) / 2;
        }
    }

    // The metrics of one glyph of a Font.
    public struct CharacterInfo
    {
        public int advance;
    }
}
