/*
 * Turns a message described by a Lua table into rich text with clickable anchors and sends anchor
 * clicks back to Lua callbacks. Awake finds the child MessageLinkText and disables this object's
 * Button. CreateLink then runs regex passes over the text, and each pass wraps its matches in <a
 * href=...> tags before the result and callbacks go to the link text. Position matches link to
 * their own text. Item and report matches all link to the table's "data" value.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using LuaInterface;
using UnityEngine.UI;

public class MessageLinkButton : MonoBehaviour
{
	MessageLinkText linkText;
	LuaInterface.LuaTable linkData;
	GameObject m_flag;

	string itemdata = string.Empty;

	public void Awake ()
	{
		linkText = GetComponentInChildren<MessageLinkText> ();
		GetComponent<UnityEngine.UI.Button> ().enabled = false;
	}

	//构建消息超链接
	public void CreateLink (LuaTable data, LuaFunction onLinkClick, LuaFunction onBackClick )
	{
		this.linkData = data;
		string datatext = data ["text"].ToString ();
		string color = data ["color"].ToString ();
		string posPt = data ["posPattern"].ToString ();
		string itemPt = data ["itemPattern"].ToString ();
		string reportPt = data ["reportPattern"].ToString ();
		// OnItemMatchEvaluator reads this field during the item and report passes, so it must be
		// set before they run.
		itemdata = linkData ["data"].ToString ();
		string finalText = datatext;
		// Each pass works on the result of the previous one, so links from every non-empty
		// pattern are kept. With none set, the text is left as it is.
		if (!string.IsNullOrEmpty (posPt)) {
			finalText = MatchBuildLinkForPosition (finalText, posPt);
		}
		if (!string.IsNullOrEmpty (itemPt)) {
			finalText = MatchBuildLinkForItem (finalText, itemPt);
		}
		if (!string.IsNullOrEmpty (reportPt)) {
			finalText = MatchBuildLinkForItem (finalText, reportPt);
		}
		// Each call to CreateLink adds one more listener. The Lua callback receives the clicked
		// href string.
		this.linkText.onHrefClick.AddListener ((href)=>{ 
			if(onLinkClick!=null)
				onLinkClick.Call(href);
		});
		this.linkText.OnBackClick = onBackClick;
		this.linkText.text = finalText;
	}

	string MatchBuildLinkForPosition (string text, string pat)
	{
		text = Regex.Replace (text, pat, new MatchEvaluator (OnMatchEvaluator));
		return text;
	}

	string OnMatchEvaluator (Match match)
	{
		// Splits the whole match on the first character of group 2, so the pattern must capture
		// the separator as its second group. For example, "300,450" with group 2 "," gives 300 and
		// 450. int.Parse throws if a piece is not a whole number.
		string[] values
			= match.Value.Split (match.Groups [2].Value.ToCharArray () [0]);
		for (int i = 0; i < values.Length; i++) {
			int coordinate = int.Parse (values [i]);
			// If any coordinate falls outside 0 to 1200, the match stays plain text. For example,
			// "300,1500" comes back unchanged.
			if (coordinate > 1200 || coordinate < 0) {
				return match.Value;
			}
		}	
		return "<a href=" + match.Value + ">" + match.Value + "</a>";
	}

	string MatchBuildLinkForItem (string text, string pat)
	{
		text = Regex.Replace (text, pat, new MatchEvaluator (OnItemMatchEvaluator));
		return text;
	}

	string OnItemMatchEvaluator (Match match)
	{
		// Every match shows its own text but links to the same href, the table's data value.
		return "<a href=" + this.itemdata + ">" + match.Value + "</a>";
	}
	//i.e. pat="[\\w+]+"//匹配汉字数字和字母
	string MatchBuildLink (string text, string pat, float totalWidth, string colorStr, bool isItem, LuaFunction onclick)
	{	
		MatchCollection matches = Regex.Matches (text, pat, RegexOptions.None);
		foreach (Match m in matches) {
			text = text.Replace (m.Value, "<a href=" + m.Value + ">" + m.Value + "</a>");
		}
		return text;
	}
}
