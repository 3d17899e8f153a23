/*
 * Converts between world positions, grid cells of areaSize world units and 1-based area IDs.
 * InitModel reads the cell width from the Lua MapManager table and sets both the cell size and the
 * per-axis area count, so it should run before the other methods. Position lookups work in
 * landRootObj's local space, so that object must be set first. Area IDs count cells row by row
 * from 1, with x as the column and y as the row.
 */
using UnityEngine;

public class WorldSceneModel :MonoBehaviour {

	public static Vector3 playerStartPos =  new Vector3 (25, 0, 25);

	public static int LogicToWorldRatio = 30;

	public static float Map_Width = 1200;
	public static float Map_Height = 1200;

	/// <summary>
	/// With the defaults this is 36000 by 36000 world units. It is fixed when the type loads and
	/// does not follow later changes to the static fields.
	/// </summary>
	public static Vector2 worldSize = new Vector2(Map_Width*LogicToWorldRatio,Map_Height*LogicToWorldRatio);

	[HideInInspector]
	public GameObject landRootObj;
	
	private CPoint? landGridSize;

	/**landscale area grid size */
	public float areaSize = 15 *  LogicToWorldRatio;
	
	private CPoint _mapAreaSize = new CPoint (12, 12);

	public float AreaSize {
		get {
			return areaSize;
		}
	}

	public CPoint WorldAreaCount {
		get{ return _mapAreaSize; }
	}
	
	public void InitModel()
	{
		LuaInterface.LuaTable mapManager = Syvelio.Common.TSingleton<LuaManager>.Instance.GetTable("MapManager");
		int areaWidth = int.Parse(mapManager["AreaWidth"].ToString());
		int areaHeight = int.Parse(mapManager["AreaHeight"].ToString());
		mapManager.Dispose ();
		areaSize =areaWidth * LogicToWorldRatio;
		// Both axes use the width, so with AreaWidth 100 each cell is 3000 units across and the
		// count is 12 by 12.
		_mapAreaSize = new CPoint(Map_Width / areaWidth, Map_Width / areaWidth);
		
		Debug.Log("WorldSceneModel.InitModel areaSize " + areaSize + " _mapAreaSize " + _mapAreaSize);

	}
	
	/// <summary>
	/// 获取玩家当前区块 
	/// </summary>
	/// <returns></returns>
	public CPoint getPlayerLandCoord ()
	{
		return getPosLandCoord (PlayerInfo.Current.Postion);
	}
	
	/// <summary>
	/// 获取指定位置的区块
	/// </summary>
	/// <returns>The position land coord.</returns>
	public CPoint getPosLandCoord (Vector3 worldPos)
	{		
		Vector3 pos = landRootObj.transform.InverseTransformPoint (worldPos);
		// Flooring keeps negative local positions in negative cells: with 450-unit cells, x -1
		// gives column -1 rather than 0.
		CPoint coord = new CPoint (Mathf.FloorToInt (pos.x / areaSize), Mathf.FloorToInt (pos.z / areaSize));
			
		return coord;
	}
	
	public CPoint getLandCoordByAreaID(uint areaID)
	{
          // IDs are 1-based. With 12 columns, ID 14 becomes index 13, which gives column 1 and row
          // 1.
          areaID--;
		  CPoint p=new CPoint();
		  p.x=Mathf.FloorToInt((float)(areaID%_mapAreaSize.x));
          p.y=Mathf.FloorToInt((float)(areaID/_mapAreaSize.x));
          return p;
	}
	
	/// <summary>
	/// 获取指定位置的Map循环后的区块
	/// </summary>
	/// <returns>The position map coord.</returns>
	public CPoint getPosLandMapCoord (Vector3 worldPos)
	{
		Vector3 pos = landRootObj.transform.InverseTransformPoint (worldPos);
		CPoint coord = new CPoint (Mathf.FloorToInt (pos.x / areaSize), Mathf.FloorToInt (pos.z / areaSize));
		
		return WorldLandItem.getCycleCoord (coord, getLandGridSize ());
	}
	
	/// <summary>
	/// 获取当前世界横向和纵向的分块个数
	/// </summary>
	/// <returns>The land grid size.</returns>
	public CPoint getLandGridSize ()
	{
		// The size is computed once and cached, so changes to areaSize after the first call, such
		// as from InitModel, are not seen here.
		if (landGridSize == null) {
			Vector2 size = worldSize / areaSize;
			landGridSize = new CPoint (size.x, size.y);
		}
		
		return landGridSize.Value;
	}
	
	public Vector2 getPlayerLandCenterPos ()
	{
		CPoint coord = getPlayerLandCoord ();
		return getLandCoordCenterPos (coord);
	}
	
	/// <summary>
	/// 获取指定区块的中心坐标点
	/// </summary> 
	/// <returns>The coord position.</returns>
	public Vector2 getLandCoordCenterPos (CPoint coord)
	{
		Vector2 pos = Vector2.zero;
		pos.x = coord.x * areaSize + areaSize * 0.5f;
		pos.y = coord.y * areaSize + areaSize * 0.5f;
		
		return pos;
	}
	
	public uint getPosAreaID (Vector3 worldPos)
	{
		Vector3 pos = landRootObj.transform.InverseTransformPoint (worldPos);
		CPoint coord = new CPoint (Mathf.FloorToInt (pos.x / areaSize), Mathf.FloorToInt (pos.z / areaSize));
		
		// This is the inverse of getLandCoordByAreaID: cell (1,1) with 12 columns gives 1 + 1 + 12
		// = 14.
		return (uint)(1 + (coord.x + (coord.y * _mapAreaSize.x))) ;
	}
	
	/// <summary>
	/// 获取指定区块的landscapeID
	/// </summary>
	/// <returns>The coord land I.</returns>
	/// <param name="coord">Coord.</param>
	public uint getLandCoordAreaID (CPoint coord)
	{
		// Going through the cell centre keeps the floor inside the cell instead of on an edge.
		Vector2 pos = getLandCoordCenterPos (coord);
		Vector3 posVec=new Vector3(pos.x,0,pos.y);
		return getPosAreaID (posVec);
	}
	
	/// <summary>
	/// 获取指定id的区块左下角坐标
	/// </summary>
	/// <returns>The area BL position.</returns>
	/// <param name="areaID">Area I.</param>
	public Vector3 getAreaBLPos (uint areaID)
	{
		Vector3 worldPos = Vector3.zero;
		// IDs below 1 are treated as the first area. The returned corner always has y zero.
		if (areaID < 1)
			areaID = 1;

		uint idx = areaID - 1;
		
		uint column = idx % (uint)_mapAreaSize.x;
		uint row = idx / (uint)_mapAreaSize.x;

		worldPos.x = column * areaSize;
		worldPos.z = row * areaSize;
		
		return worldPos;
	}

	public static bool isInWorldMap(Vector3 pos) {
		pos = CommonUtil.correctZero(pos);
		// The bounds are half-open: 0 is inside the map and worldSize is outside it.
		if(pos.x >= 0 && pos.x < worldSize.x && pos.z >= 0 && pos.z < worldSize.y) 
			return true;
		return false;
	}
}
