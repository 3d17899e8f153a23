/*
 * Keeps one scene object that parents the spawned station-army objects and a map from string uid
 * to their transforms, both created on first access to Instance. Adding loads a prefab, attaches
 * WorldMapStationArmy, fills it from Lua table data and places it at its cell display position.
 * Removal destroys the object at once and drops its key, either for a single uid or for every army
 * whose owner matches a character id.
 */
using UnityEngine;
using System.Collections.Generic;

namespace World {
	public class WorldStationArmyManager : MonoBehaviour {
		private static WorldStationArmyManager instance;
		private static GameObject manager;
		/**
		 * Access the station army manager
		 */ 
		public static WorldStationArmyManager Instance {
			get {
				if (instance == null) {
					CreateWorldStationArmyManager();
				}
				return instance;
			}
		}
		/**
		 * Creates the station army manager and assigns it to "instance"
		 */
		private static void CreateWorldStationArmyManager() {
			// An object with this name that is already in the scene is reused before a new one is
			// created.
			if (manager == null) {
				manager = GameObject.Find("WorldStationArmyManager");
			} 
			if (manager == null) {
				manager = new GameObject("WorldStationArmyManager");
			}
			instance = manager.GetComponent<WorldStationArmyManager>();
			if (instance == null) {
				instance = manager.AddComponent<WorldStationArmyManager>();
			}
			// This is the only place the dictionary is created, so a component found on an
			// existing object also gets one here.
			if (instance.mArmyDic == null) {
				instance.Init();
			}
		}
		public Dictionary<string, Transform> mArmyDic ;
		private void Init () {
			mArmyDic = new Dictionary<string, Transform>();
		}
		
		public void AddStationArmy (string uid,LuaInterface.LuaTable data)
		{
			// A duplicate uid is ignored and the first object stays registered.
			if (mArmyDic.ContainsKey(uid)) {
				return;
			}
			GameObject go = ResourceManager.Instance.loadGameObject("Prefabs/World/Building/zhuzha");
			go.transform.SetParent (manager.transform, false);
			WorldMapStationArmy station = go.AddComponent<WorldMapStationArmy>();
			station.InitStationArmy(data);
			go.transform.position = station.CellInfo.DisplayPos;
			mArmyDic[uid] = go.transform;
		}
		
		public void RemoveStationArmy (string uid)
		{
			if (!mArmyDic.ContainsKey(uid)) {
				return;
			}
			Transform mArmy;
			mArmyDic.TryGetValue(uid, out mArmy);
			GameObject.DestroyImmediate(mArmy.gameObject);
			mArmyDic.Remove(uid);
		}
		
		/**
		 * 移除某个玩家的驻扎
		 **/
		public void RemoveStationArmyByCharid(uint charid)
		{
			// Keys are collected first because removing from mArmyDic while enumerating it would
			// throw.
			List<string> uidsToRemove = new List<string> ();
			foreach (KeyValuePair<string, Transform> kvp in mArmyDic)
			{
				GameObject go;
				go = kvp.Value.gameObject;
				WorldMapStationArmy army = go.GetComponent<WorldMapStationArmy>();
				if(army!=null){
					Debug.Log("Compare uid"+kvp.Key+" owner "+army.owner);
					if(army.owner == charid){
						uidsToRemove.Add(kvp.Key);
					}
				}
			}

			foreach(string key in uidsToRemove){
				GameObject.DestroyImmediate(mArmyDic[key].gameObject);
				mArmyDic.Remove(key);
			}
		}
	}
}
