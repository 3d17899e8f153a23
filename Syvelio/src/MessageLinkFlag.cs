/*
 * A UI Text label shows a link's content and passes its stored data to a Lua function when
 * clicked. Init stores the data and callback, ensures a Button exists and measures the text's
 * preferred width. SetParent anchors the object to its parent's top-left corner. SetPreferredWidth
 * sizes the rect from the measured width and moves it by a row and column taken from the width of
 * the text before it, so Init must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class MessageLinkFlag : MonoBehaviour,IPointerClickHandler {

    public string LuaData;
    public string Content;
    public string Color;
    public LuaFunction OnClick;

    protected Text Text;
    protected float PreSelfWordWidth;
    protected float BaseSizeDeltaX;
    protected float PreFrontWidth;
    protected float PreTotalWidth;
    protected float PreHeigth;


	protected void Awake()
	{
		Text = GetComponent<Text>();            //本体字
		Text.raycastTarget = true;
		// This fixed line height sets both the rect height and the per-row vertical offset.
		PreHeigth = 20;                        //字高
    }

	public void Init(string data ,string content ,string c,LuaFunction onclick)
	{
		this.LuaData = data;
		this.Content = content;
		this.Color = c;
		this.OnClick = onclick;
		Text.text = Content;
		Button button = this.gameObject.GetComponent<Button>();
		// A missing Unity component tests as false, so a Button is added only when none is
		// present.
		if(!button)
		{
			button = this.gameObject.AddComponent<Button>();
		}
        // The width is measured on the content that is shown.
        PreSelfWordWidth = Text.preferredWidth;
        Text.text = content;
	}

    /// <summary>
    /// 設置內部字段
    /// </summary>
    public void SetPreferredWidth( float totalwidth, float width, float baseSizeDeltaX)
    {
        PreFrontWidth = width;     //已存值
        PreTotalWidth = totalwidth;
        BaseSizeDeltaX = baseSizeDeltaX;


        // The rect is made 10 percent larger than the measured text and rounded up. For example,
        // width 80 gives 88 and height 20 gives 22.
        Text.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.CeilToInt(PreSelfWordWidth * 1.1f), Mathf.CeilToInt( PreHeigth * 1.1f));
        {
            Text.text = "_";
            float underscoreWidth = Text.preferredWidth;
            // The label text becomes enough underscores to span the preceding width. For example,
            // a front width of 100 with underscores 8 wide gives ceil(12.5) = 13 underscores.
            int underscoreCount = Mathf.CeilToInt(PreFrontWidth / underscoreWidth);
            string padding = string.Empty;
            for (int i = 0; i < underscoreCount; i++)
            {
                padding += "_";
            }
            Text.text = "<color=" + Color + ">" + padding + "</color>";            //  頭部空格
        }


        Debug.LogError(" ------------------   PreTotalWidth ="+PreTotalWidth +"||  BaseSizeDeltaX="+ BaseSizeDeltaX );
        // Rows are ceil(ceil(total) / ceil(base)). For example, total 450 and base 200 give 3
        // rows, so abHeight is -60.
        int rowCount = Mathf.CeilToInt(Mathf.Ceil(PreTotalWidth) / Mathf.Ceil(BaseSizeDeltaX));          //行數
        float abHeight = -PreHeigth * rowCount;      //豎直高度      位置1推到位置2

        float abWidth = 0f;
        // The front width is wrapped into a single row. For example, front 450 with base 200 gives
        // 50, while front 150 stays 150.
        if (PreFrontWidth> BaseSizeDeltaX)
        {
            abWidth = Mathf.Ceil(PreFrontWidth) % Mathf.Ceil(BaseSizeDeltaX);
        }
        else
        {
            abWidth = Mathf.Ceil(PreFrontWidth);
        }



        RectTransform rect = this.gameObject.GetComponent<RectTransform>();
        
       Debug.LogError(" ------------------   abWidth =" + abWidth + "||  abHeight=" + abHeight);

      rect.anchoredPosition3D = new Vector3(abWidth, abHeight, 0);
        
    }

	public void SetParent(Transform parent)
	{
		this.gameObject.transform.parent = parent;
		RectTransform rect = this.gameObject.GetComponent<RectTransform>();
		rect.offsetMax = Vector2.zero;
		rect.offsetMin = Vector2.zero;
		rect.anchorMax = new Vector2(0f,1f);
		rect.anchorMin = new Vector2(0f,1f);
		// With top-left anchors and a bottom-left pivot, anchoredPosition places the label's
		// bottom-left corner relative to the parent's top-left corner.
		rect.pivot = Vector2.zero;
		rect.anchoredPosition3D = Vector3.zero;
		rect.transform.localScale = Vector3.one;
	}

	public void SetDataAndType(bool isItem ,string data)
	{
		// The data is replaced only when isItem is true; otherwise the call changes nothing.
		if(isItem)
			this.LuaData = data;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Debug.Log("<color=yellow> Link  Button  Click  id ="+this.LuaData+ "     content="+this.Content+"</color>");
		if(this.OnClick != null){
			OnClick.Call(this.LuaData);
		}
	}
}
