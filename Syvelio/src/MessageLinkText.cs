/*
 * Strips anchor tags out of the assigned text to build a display string, recording the character
 * span of each link as it goes. On a click, it maps the pointer's x offset to a character index in
 * that string, then fires the matching link or the fallback Lua function.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LuaInterface;

/// <summary>
/// 带超链接的聊天文字: 文本里的 &lt;a href=X&gt;内容&lt;/a&gt; 显示为内容; 点中链接触发 onHrefClick(X),
/// 点在别处调用 OnBackClick. 点中位置按单行排版, 用字体的字宽从左边算出落在哪个字上
/// </summary>
public class MessageLinkText : Text, IPointerClickHandler
{
    /// <summary>
    /// Group 1 is the href value, which cannot contain spaces, newlines or '&gt;'. Group 2 is the
    /// lazily matched link text, which Singleline lets run across lines.
    /// </summary>
    private static readonly Regex s_HrefRegex = new Regex(@"<a href=([^>\n\s]+)>(.*?)(</a>)", RegexOptions.Singleline);

    [System.Serializable]
    public class HrefClickEvent : UnityEvent<string> { }

    public HrefClickEvent onHrefClick = new HrefClickEvent();

    public LuaFunction OnBackClick { get; set; }

    private class HrefInfo
    {
        public int startIndex;
        public int endIndex;
        public string name;
    }

    /// <summary>
    /// Spans are indices into m_OutputText, not into the raw text, and endIndex is exclusive.
    /// </summary>
    private readonly List<HrefInfo> m_HrefInfos = new List<HrefInfo>();
    private string m_OutputText = string.Empty;

    public override string text
    {
        get { return base.text; }
        set
        {
            base.text = value;
            // Rebuilt on every assignment, so the spans always describe the current string.
            BuildOutputText();
        }
    }

    private void BuildOutputText()
    {
        m_HrefInfos.Clear();
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        string source = m_Text ?? string.Empty;
        int last = 0;
        foreach (Match match in s_HrefRegex.Matches(source))
        {
            // Example: 'go <a href=7>here</a>!' appends 'go ', records the span 3 to 7 named '7'
            // for 'here', then appends '!'.
            sb.Append(source.Substring(last, match.Index - last));
            HrefInfo info = new HrefInfo { startIndex = sb.Length, name = match.Groups[1].Value };
            sb.Append(match.Groups[2].Value);
            info.endIndex = sb.Length;
            m_HrefInfos.Add(info);
            last = match.Index + match.Length;
        }
        sb.Append(source.Substring(last));
        m_OutputText = sb.ToString();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        RectTransform rt = transform as RectTransform;
        Vector2 lp;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, null, out lp);
        // x is measured from the rect's left edge, and characters are laid out as one unwrapped
        // line.
        float x = lp.x - rt.rect.xMin;
        int index = -1;
        float advance = 0f;
        for (int i = 0; i < m_OutputText.Length && font != null; i++)
        {
            CharacterInfo ch;
            // A character the font lacks counts as zero width, so it can never be hit.
            float w = font.GetCharacterInfo(m_OutputText[i], out ch, fontSize) ? ch.advance : 0f;
            if (x >= advance && x < advance + w)
            {
                index = i;
                break;
            }
            advance += w;
        }
        // If no character was hit, index stays -1, which lies inside no span, so the click falls
        // through to OnBackClick.
        foreach (HrefInfo info in m_HrefInfos)
        {
            if (index >= info.startIndex && index < info.endIndex)
            {
                onHrefClick.Invoke(info.name);
                return;
            }
        }
        if (OnBackClick != null)
        {
            OnBackClick.Call();
        }
    }
}
