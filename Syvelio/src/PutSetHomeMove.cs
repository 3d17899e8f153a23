/*
 * Moves a home object over the world grid while the player drags it, driven by a Lua table.
 * AddBuilding takes the objects, position, sizes and callback names from that table, attaches a
 * grid-collider prefab once, and feeds the camera a short drag. While IsPutting is set, onDrag
 * turns the screen point into a world point and snaps it to whole logic cells. It moves the object
 * and calls the Lua DragChangeCallBack only when the cell changes. IsCellEmpty reports whether no
 * grid collider is triggered, and PutEnd clears the flag and triggers before calling the Lua
 * OtherClickCallBack.
 */
using System;
using LuaInterface;
using UnityEngine;

public class PutSetHomeMove
{
	public bool IsPutting = false;
	public GameObject Go = null;
	public GameObject UiGo = null;
	public Vector3 CellPos;
	public LuaTable DataTable = null;
	GameObject m_effectGo = null;
	Action<int, int> OnDragChange;
	Action OnOtherClick;
	CellCollider[] grids;
	bool isTouching = false;
	public DragAutoData DragData;

	public void AddBuilding(LuaTable data)
	{
		DataTable = data;
		// Go and UiGo are taken from the table only on the first call; later calls reuse them even
		// when a different table is passed.
		if (Go == null)
		{
			Go = data["HomeObj"] as GameObject;
			UiGo = data["UIObj"] as GameObject;
			UiGo.transform.SetParent(Go.transform, false);
			UiGo.GetComponent<Canvas>().worldCamera = WorldSceneManager.instance.cameraCtrl.getOpUILayerCamera();
		}
		IsPutting = true;
		int posX = 0, posY = 0;
		// TryParse leaves posX or posY at 0 when the value is not an integer string.
		int.TryParse(data["PosX"].ToString(), out posX);
		int.TryParse(data["PosY"].ToString(), out posY);

		// The Lua function is looked up in the table on each invocation, not when the lambda is
		// built.
		OnDragChange = (px, py) =>
		{
			var fun = data["DragChangeCallBack"] as LuaFunction;
			fun.Call(px, py);
		};

		OnOtherClick = () =>
		{
			var fun = data["OtherClickCallBack"] as LuaFunction;
			fun.Call();
		};

		Go.transform.localPosition = new Vector3(posX, 0, posY);
		// The grid prefab is loaded once, so every grid callback keeps using the table from the
		// first AddBuilding call.
		if (m_effectGo == null)
		{
			m_effectGo = ResourceManager.Instance.loadGameObject("Prefabs/World/Buildings/building_4grid");
			m_effectGo.transform.SetParent(Go.transform, false);
			grids = m_effectGo.GetComponentsInChildren<CellCollider>();
			for (int i = 0; i < grids.Length; i++)
			{
				grids[i].OnTriggerChange = () =>
				{
					var fun = data["UpdateClickState"] as LuaFunction;
					fun.Call();
				};
			}
		}
		
		DragData = new DragAutoData();
		// Unlike the TryParse calls above, these Parse calls throw on text that is not a number.
		DragData.DragWeight = int.Parse(data["Weight"].ToString());
		DragData.DragHeight = int.Parse(data["Height"].ToString());
		DragData.DragSpeed = float.Parse(data["Speed"].ToString());

		// A y of -1 can never equal a computed cell, whose y is always 12, so the first
		// updateWorldPos always moves the object and fires OnDragChange.
		CellPos = new Vector3(-1, -1, -1);
		var screenPos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		// Feeds the camera controller a one-pixel upward drag that starts at the screen centre.
		WorldSceneManager.instance.cameraCtrl.onDrag(screenPos, screenPos + Vector3.up);
	}

	public void onDrag(Vector3 screenPos)
	{
		if (IsPutting)
		{
			updateWorldPos(screenPos);
		}

	}

	public void updateWorldPos(Vector3 screenPos)
	{
		if (Go == null)
		{
			return;
		}
		Vector3 worldPos = WorldSceneManager.instance.GetWorldPosFromScreenPos(screenPos);
		// A zero result from GetWorldPosFromScreenPos is treated as no hit and ignored.
		if (worldPos != Vector3.zero)
		{
			// Rounds to the nearest logic cell; with a ratio of 10, x = 27 gives 2.7 and cell 3.
			// Math.Round uses banker's rounding, so 2.5 becomes 2.
			int X = (int)Math.Round(worldPos.x / WorldSceneModel.LogicToWorldRatio);
			int Y = (int)Math.Round(worldPos.y / WorldSceneModel.LogicToWorldRatio);
			int Z = (int)Math.Round(worldPos.z / WorldSceneModel.LogicToWorldRatio);

			// Height is pinned to 12, so only X and Z decide whether the cell changed.
			Vector3 cellPos = new Vector3(X, 12, Z);
			if (CellPos != cellPos)
			{
				CellPos = cellPos;
				Vector3 goNewPos = (CellPos * WorldSceneModel.LogicToWorldRatio);
				goNewPos.y = 12;
				Go.transform.localPosition = goNewPos;

				if (OnDragChange != null)
				{
					OnDragChange(X, Z);
				}
			}
		}
	}

	/// <summary>
	/// Returns false while no grid prefab is loaded, and true only when grids exist and none
	/// reports a trigger.
	/// </summary>
	public bool IsCellEmpty()
	{
		if (grids != null)
		{
			for (int i = 0; i < grids.Length; i++)
			{
				if (grids[i].IsTrigger)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public bool isPutting()
	{
		return IsPutting;
	}

	public void SetTouch(bool touching)
	{
		isTouching = touching;
	}

	public bool IsTouching() {
		return isTouching;
	}

	/// <summary>
	/// Clears the C# state before handing control to the Lua click callback.
	/// </summary>
	public void PutEnd()
	{
		ResetCSharpFlag();

		if (OnOtherClick != null) {
			OnOtherClick();
		}
	}
	public void ResetCSharpFlag()
	{
		IsPutting = false;
		if (grids != null)
		{
			for (int i = 0; i < grids.Length; i++)
			{
				grids[i].ClearTrigger();
			}
		}
	}
}
