/*
 * Moves a super pit building across the world grid as the player drags, snapping it to whole cells
 * and reporting each new cell to Lua. AddBuilding must run first: it binds the GameObjects, loads
 * the collider prefab and sets the callbacks that updateWorldPos fires whenever the snapped cell
 * changes. Each change asks Lua's MapManager.IsPosInSelfFortIsland about the cell and pushes the
 * answer into every SuperPitCellCollider. IsCellEmpty reads the colliders' trigger flags, and
 * PutEnd clears them before handing control back to Lua.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Same drag flow as PutSetHomeMove, but the collider prefab path comes from Lua, and each drag
/// also checks the fort island.
/// </summary>
public class PutSetSuperPit
{
	public bool IsPutting = false;
	public GameObject Go = null;
	public GameObject UiGo = null;
	public Vector3 CellPos;
	public LuaTable DataTable = null;
	GameObject m_effectGo = null;
	Action<int, int> OnDragChange;
	Action OnOtherClick;
	SuperPitCellCollider[] grids;
	bool isTouching = false;
	public DragAutoData DragData;

	public void AddBuilding(LuaTable data)
	{
		DataTable = data;
		if (Go == null)
		{
			Go = data["SuperPitObj"] as GameObject;
			UiGo = data["UIObj"] as GameObject;
			UiGo.transform.SetParent(Go.transform, false);
			UiGo.GetComponent<Canvas>().worldCamera = WorldSceneManager.instance.cameraCtrl.getOpUILayerCamera();
		}
		// The collider prefab is loaded once, so a different CellColliderPath on a later call is
		// ignored.
		if (m_effectGo == null)
		{
			m_effectGo = ResourceManager.Instance.loadGameObject(data["CellColliderPath"].ToString());
			m_effectGo.transform.SetParent(Go.transform, false);
			grids = m_effectGo.GetComponentsInChildren<SuperPitCellCollider>();
		}
		IsPutting = true;
		int posX = 0, posY = 0;
		// A failed parse leaves the start position at 0.
		int.TryParse(data["PosX"].ToString(), out posX);
		int.TryParse(data["PosY"].ToString(), out posY);

		OnDragChange = (px, py) => 
		{
			// Grid state is updated before Lua's DragChangeCallBack, so Lua sees the current
			// cells.
			CheckInSelfIsLand(px, py);
			var fun = data["DragChangeCallBack"] as LuaFunction;
			fun.Call(px, py);
		};

		OnOtherClick = () =>
		{
			var fun = data["OtherClickCallBack"] as LuaFunction;
			fun.Call();
		};

		// Re-bound on every call, so the callbacks use the latest table.
		for (int i = 0; i < grids.Length; i++)
		{
			grids[i].OnTriggerChange = () =>
			{
				var fun = data["UpdateClickState"] as LuaFunction;
				fun.Call();
			};
			
		} 

		Go.transform.localPosition = new Vector3(posX, 0, posY);
		DragData = new DragAutoData();
		// int.Parse and float.Parse throw on text that is not a number, after IsPutting has
		// already been set to true.
		DragData.DragWeight = int.Parse(data["Weight"].ToString());
		DragData.DragHeight = int.Parse(data["Height"].ToString());
		DragData.DragSpeed = float.Parse(data["Speed"].ToString());

		// Every real cell has y equal to 12, so this start value never matches and the first
		// updateWorldPos always fires OnDragChange.
		CellPos = new Vector3(-1, -1, -1);
		var screenPos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		// A one-pixel drag from screen centre nudges the camera so the view refreshes around the
		// placement.
		WorldSceneManager.instance.cameraCtrl.onDrag(screenPos, screenPos + Vector3.up);
	}

	void CheckInSelfIsLand(int px, int py)
	{
		var arr = LuaManager.getInstance().CallFunction("MapManager.IsPosInSelfFortIsland", px, py);
		// Only the first value returned from the Lua call is read.
		var str = arr[0].ToString();
		// Only the exact string "IN" counts as inside; any other result marks the grids as
		// outside.
		if (str == "IN")
		{
			for (int j = 0; j < grids.Length; j++)
			{
				grids[j].DragChangeState(true);
			}
		}
		else
		{
			for (int j = 0; j < grids.Length; j++)
			{
				grids[j].DragChangeState(false);
			}
		}
	}
	public void onDrag(Vector3 screenPos)
	{
		if (IsPutting)
		{
			// Drags are ignored unless AddBuilding has started a placement that PutEnd or
			// ResetCSharpFlag has not ended.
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
		if (worldPos != Vector3.zero)
		{
			// Math.Round rounds midpoints to even: with a ratio of 10, x=15 gives 2 but x=25 also
			// gives 2.
			int X = (int)Math.Round(worldPos.x / WorldSceneModel.LogicToWorldRatio);
			int Y = (int)Math.Round(worldPos.y / WorldSceneModel.LogicToWorldRatio);
			int Z = (int)Math.Round(worldPos.z / WorldSceneModel.LogicToWorldRatio);

			Vector3 cellPos = new Vector3(X, 12, Z);
			if (CellPos != cellPos)
			{
				CellPos = cellPos;
				// Multiplying scales y as well, so cell (3,12,5) with ratio 10 becomes (30,120,50)
				// before y is reset to 12.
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
		// Before AddBuilding has loaded the grids, the cell counts as occupied.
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

	public bool IsTouching()
	{
		return isTouching;
	}

	public void PutEnd()
	{
		ResetCSharpFlag();

		if (OnOtherClick != null)
		{
			OnOtherClick();
		}
	}
	public void ResetCSharpFlag()
	{
		// Go, the prefab and the callbacks stay in place, so a later AddBuilding reuses them.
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
