/*
 * Slides the camera's viewport rect so that rect.y eases toward the on-screen keyboard height
 * divided by screen height, and nothing runs while btn is unset. Until the slide finishes, a touch
 * that begins over btn is hit-tested through the GraphicRaycaster on MainUIRoot, and btn's onClick
 * is invoked directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UICameraMacth : MonoBehaviour {

	private Camera camer;
	private float timeDest = 0;
	public Button btn;

	// Use this for initialization
	void Start () {
		this.camer = this.transform.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		if (btn == null)
		{
			return;
		}

		if (camer.rect.y != TouchScreenKeyboard.area.height / Screen.height)
		{
			if (Input.touchCount > 0)
			{
				Vector2 pos = Input.GetTouch(0).position;
				var pointerEventData = new PointerEventData(EventSystem.current);
				pointerEventData.position = pos;			
				GraphicRaycaster gr = GameObject.Find("MainUIRoot").gameObject.GetComponent<GraphicRaycaster>();
				if (gr == null)
				{
					Debug.LogError(" GraphicRaycaster is null !!! ");			
				}
				List<RaycastResult> results = new List<RaycastResult>();
				gr.Raycast(pointerEventData, results);
				for (int i = 0; i < results.Count; i++)
				{
					RaycastResult res = results[i];
					Debug.Log("res obj = " + res.gameObject + " ,btn = " + btn.gameObject);
					if (res.gameObject == btn.gameObject && Input.GetTouch(0).phase == TouchPhase.Began)
					{
						// Runs once, on the frame the touch begins while the camera is still
						// moving.
						btn.onClick.Invoke();
						break;
					}
				}
			}
		}
		

		if (camer.rect.y != TouchScreenKeyboard.area.height / Screen.height)
		{
			// timeDest grows by ten times the frame time and is capped at 1. At 60 fps it is about
			// 0.17, then 0.33, and each frame y moves that fraction of the remaining gap.
			timeDest += (Time.deltaTime * 10);
			if (timeDest > 1)
			{
				timeDest = 1;
			}
			camer.rect = new Rect(0, camer.rect.y + timeDest * (TouchScreenKeyboard.area.height / Screen.height - camer.rect.y), 1, 1);
		}
		else
		{
			timeDest = 0;
		}
	}
}
