/*
 * Shows a warning window. create instantiates the prefab under the UI root, attaches this
 * component, fills in the Content text and wires up Btn_OK. Pressing OK destroys the window and
 * then invokes the optional callback.
 */
using Syvelio;
using System;
using UnityEngine;
using UnityEngine.UI;

public class WarningBox : MonoBehaviour
{
	public string tipText;
	public Action callback;

	private Transform _MainFrame;
	public static WarningBox create(string tipText, Action callback = null)
	{
		GameObject temp = uGUI_Init.GetInstance().GetUINode(uGUI_Init.UINodeEnum.UIRootObj);
		GameObject go = uGUI_LuaManager.GetInstance().createTempWindowWithParent(temp, "UIPrefab/CommonUI/UI_WarningBox");

		WarningBox item = go.AddComponent<WarningBox>();
		item.tipText = tipText;
		item.callback = callback;
		
		item.initUI();
		return item;
	}

	void initUI()
	{
		_MainFrame = CommonUtil.myFindChild(transform, "MainFrame", false);
		GameObject content = CommonUtil.myFindChild(_MainFrame, "Content", false).gameObject;
		content.GetComponent<Text>().text = tipText;
		Transform btn = CommonUtil.myFindChild(_MainFrame, "Btn_OK", false);
		btn.GetComponent<Button>().onClick.AddListener(onBtnOK);
	}

	void destroy()
	{
		GameObject.Destroy(gameObject);
	}

	void onBtnOK()
	{
		// Unity defers Destroy until the end of the frame, so the callback below still runs on a
		// live component.
		destroy();
		if (callback != null)
		{
			callback();
		}
	}
}
