/*
 * Forwards march add, remove and focus requests to the MarchManager singleton, keyed by a unique
 * march ID or a character ID. It also parents a loaded effect to a world map entity outside the
 * Home scene and destroys it three seconds later through a coroutine. ArmyConfig holds prefab
 * paths plus per-type sizes and heights.
 */
using Syvelio;
using Syvelio.Common;
using Syvelio.Scene;
using Syvelio.GameState;
using UnityEngine;
using System.Collections;
using LuaInterface;
using Syvelio.World.March;

/// <summary>
/// 这里是所有行军显示管理类 （卡车，单程行军）
/// </summary>
public class WorldTrackRoadManager :Syvelio.IManager
{
	public  WorldTrackRoadManager(){
	}
	
	private static WorldTrackRoadManager _instance = null;
	public static WorldTrackRoadManager Instance{
		get{
			if(_instance == null){
				_instance = new WorldTrackRoadManager ();
			}
			return _instance;
		}
	}
	
	public static class ArmyConfig {
		/** 1070 运输车
		 *	1071 间谍车
		 *	1072 救护车
		 *	1073 攻坚车
		 */ 
		public static string prefabCarPath = "Prefabs/Soldiers/move/";
		public static string prefabResourceCar = "ziyuanche";
		public static string prefabSpyCar = "spy";
		public static string prefabAllianceFortRob = "allianceFortRob";

		  /// <summary>
		  /// These arrays are parallel: index i of armySize and armyHeight belongs to armyType[i],
		  /// so all three must keep the same length and order.
		  /// </summary>
		  public static int[] armyType = new int[] {1070,1071,1072,1073};
		  public static float[] armySize = new float[]{12f,9f,16f,13f};
		  public static float[] armyHeight = new float[]{20f,10f,20f,10f};

		  /// <summary>
		  /// Linear search over armyType: for example t = 1072 matches index 2 and returns 16,
		  /// while a type not in the list returns 0. getArmyHeight works the same way on
		  /// armyHeight.
		  /// </summary>
		  public static float getArmySize(int t){
			  for(int i=0;i<armyType.Length;i++){
				  if(armyType[i]==t){
					  return armySize[i];
				  }
			  }
			  return 0;
		  }
		  
		  public static float getArmyHeight(int t){
			  for(int i=0;i<armyType.Length;i++){
				  if(armyType[i]==t){
					  return armyHeight[i];
				  }
			  }
			  return 0;
		  }
		public static float resourceSize = 21f;
		public static float spySize = 15f;
		public static float allianceFortRobSize = 16;
		public static float rowWidth = 19;
	}
	
	public void AddArmyToWorld (LuaTable armyData, int	owner, bool isgo)
	{
		// The march is keyed by the table's uniqueID converted with ToString, and the whole table
		// goes to CreateMarch.
		string id = armyData["uniqueID"].ToString();
		TSingleton<Syvelio.World.March.MarchManager>.Instance.CreateMarch(id,armyData);
	}
	
	public  void RemoveMarchByUniqueID(string uniqueid) {
		TSingleton<Syvelio.World.March.MarchManager>.Instance.RemoveMarch (uniqueid);
	}

	public void FocusMarchEntity(string uniqueID) {
		MarchEntity entity = TSingleton<Syvelio.World.March.MarchManager>.Instance.GetMarchEntity (uniqueID);
		// Only the current player's own march that is not returning gets focused; an unknown ID
		// does nothing.
		if (entity != null && entity.CharID == PlayerInfo.Current.ID && !entity.IsReturn) {
			WorldSceneManager.instance.focusArmy (uniqueID);
		}
	}
	
	public  void RemoveRoadByCharid(uint charid) {
		TSingleton<Syvelio.World.March.MarchManager>.Instance.RemoveMarchByCharid (charid);
	}
	
	/// <summary>
	/// 这个协程现在还存在是为了方便今后要使用协程操作的代码
	/// </summary>
	/// <returns>The fall effect.</returns>
	/// <param name="go">Go.</param>
	/// <param name="seconds">Seconds.</param>
	public  IEnumerator RemoveFallEffect(GameObject go,float seconds){
		yield return new WaitForSeconds(seconds);
		GameObject.Destroy(go);
	}
	
	public  void AddArmyFallToWorld (string typestr, GameObject targetObj) {

		if (null == targetObj) {
			return;
		}
	#region 判断当前场景
		// No effect is shown in the Home scene or on objects without a WorldMapEntity.
		if (SceneIDEnum.Home== GameSceneManager.Instance.CurrentScene.SceneID) {
			return;
		}
#endregion
        #region 判断是否是增援，攻击，行军类型
		WorldMapEntity go = targetObj.GetComponent<WorldMapEntity>();
		if(null==go){
			return;
		}
#endregion
		string marchLevel = typestr;
		if (!string.IsNullOrEmpty (marchLevel)) {
			string mainName = string.Empty;
			if (!string.IsNullOrEmpty (marchLevel)) {
				// For typestr "x" the path becomes FX/FX_x_shibai; an empty typestr loads nothing.
				mainName = "FX/FX_"+marchLevel+"_shibai";
			}
			if (!string.IsNullOrEmpty(mainName)) {
				GameObject effectMain = ResourceManager.Instance.loadGameObject (mainName);				
				if (null != effectMain) {
					// Zeroing the position before SetParent with worldPositionStays false puts the
					// effect at the target's origin; it is then turned toward the player's
					// CyclePosition.
					effectMain.transform.position = Vector3.zero;
					effectMain.transform.SetParent(targetObj.transform,false);
					effectMain.transform.LookAt(PlayerInfo.Current.CyclePosition);
					// Root starts the coroutine because this class is not a MonoBehaviour and
					// cannot run one itself.
					TSingletonMono<Root>.Instance.StartCoroutineJob(RemoveFallEffect(effectMain,3f));
				}
			}
		}
	}
	
	public void Clear(){
	}
}
