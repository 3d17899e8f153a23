// Stand-in for TextPic (Unity UI Extensions' text with inline icons and hyperlinks; a copy in the
// global namespace in the game): keeps the icon list and settings Lua sets; there is no text mesh,
// so icons are not placed and a click cannot fall on a link: pointer calls only record the state.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TextPic : Text, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler
{
	[Serializable]
	public struct IconName
	{
		public string name;
		public Sprite sprite;
	}

	[Serializable]
	public class HrefClickEvent : UnityEvent<string> { }

	public IconName[] inspectorIconList;
	public float ImageScalingFactor = 1f;
	public string hyperlinkColor = "blue";
	public Vector2 imageOffset = Vector2.zero;
	public HrefClickEvent onHrefClick = new HrefClickEvent();

	public bool IsSelected { get; private set; }

	public override void SetVerticesDirty()
	{
		base.SetVerticesDirty();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
	}

	public void OnPointerExit(PointerEventData eventData)
	{
	}

	public void OnSelect(BaseEventData eventData)
	{
		IsSelected = true;
	}
}
