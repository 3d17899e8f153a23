/*
 * Places a monster boss on the world grid. PutSetMonsterBoss.AddBuilding loads the model and UI
 * prefabs from paths in a Lua table, wires the UI buttons, and attaches grid colliders whose
 * trigger changes enable or disable the play button. It also adds a MonsterBossCameraCtrl to the
 * world scene object, whose LateUpdate scrolls the camera toward a screen edge while the global
 * DragBoss is placing and visible. Dragging snaps the model to truncated logic cells, and the play
 * button sends the current cell to the Lua PutCallback. PutEnd stops placing, then destroys the
 * camera component and the model, along with its grid children.
 */
using System;
using LuaInterface;
using UnityEngine;


public class CameraCtrlHandleBase : MonoBehaviour
{
	/// <summary>
	/// Cached on first access to CameraCtrl, so the camera controller must exist by then.
	/// </summary>
	private WorldCameraCtrl m_CameraCtrl;
	protected WorldCameraCtrl CameraCtrl
	{
		get
		{
			if (m_CameraCtrl == null)
			{
				m_CameraCtrl = WorldSceneManager.instance.cameraCtrl;
			}
			return m_CameraCtrl;
		}
	}

	/// <summary>
	/// Empty virtual hook so subclasses can add per-frame work.
	/// </summary>
	protected virtual void Update()
	{
	}
}

public class MonsterBossCameraCtrl : CameraCtrlHandleBase
{
	Vector3 direction;
	/// <summary>
	/// Runs after every Update in the frame. The camera moves only when DragBoss is placing, its
	/// model is active, and isCameraEdge finds the last touch at an edge and fills direction.
	/// </summary>
	protected void LateUpdate()
	{
		if (SDK.Lib.Ctx.m_instance.DragBoss.isPutting() 
			&& SDK.Lib.Ctx.m_instance.DragBoss.isBuildShow()
			&& CameraCtrl.isCameraEdge(CameraCtrl.mLastTouchPos, out direction))
		{
			CameraCtrl.cameraCtrl(direction);
		}
	}
}

public class PutSetMonsterBoss : MonoBehaviour
{
	public bool IsPutting
		= false;
	public GameObject Go = null;
	public GameObject UiGo = null;
	public Vector3 CellPos;
	public LuaTable DataTable = null;
	GameObject GridGo = null;
	CellCollider[] grids;
	Action<int, int> OnDragChange;
	CameraCtrlHandleBase buildComponent;

	public void AddBuilding(LuaTable data)
	{
		DataTable = data;
		// A destroyed Unity object compares equal to null, so after PutEnd the next AddBuilding
		// reloads the model and UI and rewires them through BuildUiEvent.
		if (Go == null)
		{
			Go = ResourceManager.Instance.loadGameObject(data["prefabPath"].ToString());
			Go.transform.SetParent(this.gameObject.transform, false);
			
			UiGo = ResourceManager.Instance.loadGameObject(data["uiPrefabPath"].ToString());
			UiGo.transform.SetParent(Go.transform, false);
			UiGo.GetComponent<Canvas>().worldCamera = WorldSceneManager.instance.cameraCtrl.getOpUILayerCamera();
			BuildUiEvent(UiGo);
		}

		// GridGo is a child of Go, so destroying Go also makes this check pass again and reloads
		// the grid.
		if (GridGo == null)
		{
			GridGo = ResourceManager.Instance.loadGameObject("Prefabs/World/Buildings/building_4grid");
			GridGo.transform.SetParent(Go.transform, false);
			grids = GridGo.GetComponentsInChildren<CellCollider>();
			for (int i = 0; i < grids.Length; i++)
			{
				grids[i].OnTriggerChange = () =>
				{
					UpdataGridState();
				};
			}
		}
		// Sets the play button state right away, before any drag or trigger event.
		UpdataGridState();

		// The cell coordinates are ignored; any cell change just recomputes the button state.
		OnDragChange = (px, py) =>
		{
			UpdataGridState();
		};

		IsPutting = true;
		CellPos = new Vector3(-1, -1, -1);
		var screenPos = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		// The component is added on each call and removed only in PutEnd.
		buildComponent = WorldSceneManager.instance.gameObject.AddComponent<MonsterBossCameraCtrl>();
		WorldSceneManager.instance.cameraCtrl.onDrag(screenPos, screenPos + Vector3.up);
	}

	void BuildUiEvent(GameObject ui)
	{
		Go.transform.FindChild("model_Root").localPosition = new Vector3(-15f, 0, -15f);
		Go.transform.FindChild("ui").localPosition = new Vector3(-15f, 0, -15f);
		UiGo.transform.localPosition = new Vector3(28, -10, 28);
		Go.transform.FindChild("model_Root").GetComponent<BoxCollider>().enabled = false;
		uGUI_LuaManager.GetInstance().TransFindChildByPath(ui, "UIS/btGroup/playBtn/goldNumber").SetActive(false);
		uGUI_LuaManager.GetInstance().TransFindChildByPath(ui, "UIS/btGroup/playBtn/goldIcon").SetActive(false);

		GameObject deployText = uGUI_LuaManager.GetInstance().TransFindChildByPath(ui, "UIS/btGroup/playBtn/Text");
		deployText.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -45, 0);

		// Shows the RealLv value from the Lua table as the level text on the model's own UI.
		uGUI_LuaManager.GetInstance().TransFindChildByPath(Go, "ui/UI_Root/UIS/BaseInfo/LvBg/Lv").GetComponent<TextMesh>().text = DataTable["RealLv"].ToString();
		uGUI_LuaManager.GetInstance().luaToCSharpUIButtonClick(ui, "UIS/btGroup/cancleBtn", DataTable["CancelCallback"] as LuaFunction);
		GameObject btn = uGUI_LuaManager.GetInstance().TransFindChildByPath(ui, "UIS/btGroup/playBtn");
		// This runs only when the UI is freshly loaded, so each loaded UI gets a single listener.
		btn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(PlayerBtnClick);
	}
	void PlayerBtnClick()
	{
		var fun = DataTable["PutCallback"] as LuaFunction;
		if (fun != null)
		{
			// Sends the logic cell as floats, in x and z order.
			fun.Call(CellPos.x, CellPos.z);
		}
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
		Vector3 worldPos = WorldSceneManager.instance.GetWorldPosFromScreenPos(screenPos);
		if (worldPos != Vector3.zero)
		{
			// Truncates toward zero, unlike the rounding in PutSetHomeMove. With a ratio of 10, x
			// = 27 gives cell 2 and x = -3 gives cell 0.
			int X = (int)(worldPos.x / WorldSceneModel.LogicToWorldRatio);
			int Y = (int)(worldPos.y / WorldSceneModel.LogicToWorldRatio);
			int Z = (int)(worldPos.z / WorldSceneModel.LogicToWorldRatio);

			// Y is part of the cell here, so a height change alone also counts as a new cell.
			Vector3 cellPos = new Vector3(X, Y, Z);
			if (CellPos != cellPos)
			{
				CellPos = cellPos;
				Vector3 goNewPos = (CellPos * WorldSceneModel.LogicToWorldRatio);
				// The model is kept on the ground plane whatever Y the cell holds.
				goNewPos.y = 0;
				Go.transform.localPosition = goNewPos;
				// show grid
				if (OnDragChange != null)
				{
					OnDragChange(X, Z);
				}
			}
		}
	}

	void UpdataGridState()
	{
		// The play button is disabled when any grid collider is triggered, and also when no grids
		// are loaded.
		if (!IsCellEmpty())
		{
			UiGo.transform.FindChild("UIS/btGroup/playBtn").GetComponent<UnityEngine.UI.Button>().interactable = false;
		}
		else
		{
			UiGo.transform.FindChild("UIS/btGroup/playBtn").GetComponent<UnityEngine.UI.Button>().interactable = true;
		}
	}

	bool IsCellEmpty()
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

	public bool isBuildShow()
	{
		// Uses activeSelf, so an active model under an inactive parent still counts as shown.
		if (Go != null && Go.activeSelf)
		{
			return true;
		}
		return false;
	}

	public void PutEnd()
	{
		IsPutting = false;

		if (buildComponent != null)
		{
			buildComponent.enabled = false;
			UnityEngine.Object.Destroy(buildComponent);
		}

		// The Unity bool conversion is false for both null and already destroyed objects.
		if (Go)
		{
			UnityEngine.Object.Destroy(Go);
		}
	}
}
