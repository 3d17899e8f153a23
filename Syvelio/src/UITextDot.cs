/*
 * Shortens the sibling Text to fit limitWidth. Each LateUpdate compares the text with the last
 * string measured; when it differs, the glyph advances are summed and the text is cut with
 * limitChar appended.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextDot : MonoBehaviour
{
    /// <summary>
    /// 文字超过宽度的时候的限制符
    /// </summary>
    public string limitChar = "....";

    /// <summary>
    /// 限制宽度
    /// </summary>
    public float limitWidth;

    private Text txtMsg;

    Font fnt;

    int fntSize;

    void Awake()
    {
        txtMsg = this.gameObject.GetComponent<Text>();
        fnt = txtMsg.font;
        fntSize = txtMsg.fontSize;
    }

    private string cacheString;

    private string tmp;

    void LateUpdate()
    {
        if (limitWidth <= 0)
        {
            return;
        }
        tmp = txtMsg.text;
        if (cacheString != tmp)
        {
            UpdateDot(tmp);
        }
    }

    void UpdateDot(string msg)
    {
        // Characters must be in the font texture before GetCharacterInfo reports their advances.
        fnt.RequestCharactersInTexture(msg, fntSize);
        CharacterInfo info;
        float tmpWidth = 0f;

        string tmpMsg = string.Empty;
        // The suffix width is counted first, so the kept text plus the suffix reaches the limit;
        // e.g. suffix advances totalling 20, 10 per character and a limit of 100 keep 8
        // characters.
        for (int i = 0; i < limitChar.Length; i++)
        {
            fnt.GetCharacterInfo(limitChar[i], out info, fntSize);
            tmpWidth += info.advance;
        }
        for (int i = 0; i < msg.Length; i++)
        {
            fnt.GetCharacterInfo(msg[i], out info, fntSize);
            tmpWidth += info.advance ;
            tmpMsg += msg[i];
            // Text that never reaches the width is left unchanged.
            if (tmpWidth >= limitWidth)
            {
                tmpMsg += limitChar;
                txtMsg.text = tmpMsg;
                break;
            }
        }
        cacheString = msg;
    }

}
