/*
 * Creates and tracks every building in the home scene and records which one is selected.
 * InitBuildingListAsync is a coroutine: it reads each row of a Lua config table, takes an object
 * from the pool for that row's material path, parents it under the island or ship root and calls
 * Setup. After one frame it calls Init on each entity, one per frame, and then invokes the
 * callback. Buildings are keyed by slot ID, at most one slot is selected at a time, and -1 means
 * none. Clear forgets all entries and allows loading to run again.
 */
using Syvelio.Common;
using LuaInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Syvelio.Home
{
    public class BuildingManager : IManager
    {
        public const int InvalidBuildingSlotID = -1;
        private static BuildingManager instance = null;
        public static BuildingManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new BuildingManager();
                return instance;
            }
        }
        private bool isInited = false;
        public int CurrentSelectBuildingSlotID { get; private set; }
        private Dictionary<int, BuildingEntity> buildingDic = new Dictionary<int, BuildingEntity>();
        private BuildingManager()
        {
            CurrentSelectBuildingSlotID = InvalidBuildingSlotID;
        }

        //异步加载建筑物
        public IEnumerator InitBuildingListAsync(Action completeCallBack)
        {
            // A repeated call only invokes the callback. isInited is set before loading begins and
            // is cleared only by Clear.
            if (isInited)
            {
                if (completeCallBack != null)
                    completeCallBack();
                yield break;
            }
            isInited = true;
            LuaTable configDic = TSingleton<LuaManager>.Instance.GetTable("cfg_BtnInnerFunction");
            LuaDictTable configDictTable = configDic.ToDictTable();
            IEnumerator<System.Collections.DictionaryEntry> tableEnumerator = configDictTable.GetEnumerator();
            while (tableEnumerator.MoveNext())
            {
                // Each row is parsed on its own. A missing field or a value that will not parse
                // throws, is logged, and that row is skipped while the other rows still load.
                // islandBuild is true only for the value 1.
                try
                {
                    LuaTable curTable = tableEnumerator.Current.Value as LuaTable;
                    int slotID = int.Parse(curTable["id"].ToString());
                    float posx = float.Parse(curTable["posx"].ToString());
                    float posy = float.Parse(curTable["posy"].ToString());
                    float posz = float.Parse(curTable["posz"].ToString());
                    string res = curTable["material"].ToString();
                    bool islandBuild = uint.Parse(curTable["islandBuild"].ToString()) == 1;
                    CreateBuildingEntity(slotID, new Vector3(posx, posy, posz), res, islandBuild);
                }
                catch (Exception ex)
                {
                    Debug.LogError("BuildingManager.InitBuildingList " + ex.ToString());
                }
            }
            configDic.Dispose();
            configDictTable.Dispose();
            // One frame passes between creating all the entities and initializing them, and each
            // Init gets its own frame, so n buildings take n + 1 yields before the callback.
            yield return null;
            foreach (KeyValuePair<int, BuildingEntity> entity in buildingDic)
            {
                entity.Value.Init();
                yield return null;
            }
            if (completeCallBack != null)
                completeCallBack();
        }

        private void CreateBuildingEntity(int slotID, Vector3 pos, string resPath, bool islandBuild)
        {

            GameObject go = ResourcePoolManager.Instance.GetObjectFromPool(resPath);
            UnityEngine.Transform parent = islandBuild ? Syvelio.Scene.HomeSceneManager.Instance.IslandBuildRoot : Syvelio.Scene.HomeSceneManager.Instance.ShipBuildRoot;
            go.transform.SetParent(parent, false);
            BuildingEntity entity = go.GetComponent<BuildingEntity>();
            if (entity == null)
                entity = go.AddComponent<BuildingEntity>();
            entity.Setup(slotID, pos);
            // A duplicate slot ID replaces the earlier dictionary entry. The earlier object stays
            // in the scene but is no longer tracked.
            buildingDic[slotID] = entity;
        }

        /// <summary>
        /// Returns null when the slot is unknown.
        /// </summary>
        public BuildingEntity GetBuildBySlotID(int slotID)
        {
            BuildingEntity entity = null;
            if (buildingDic.TryGetValue(slotID, out entity) && entity != null)
                return entity;
            return entity;
        }

        /// <summary>
        /// The previous selection is cleared first. An unknown slot leaves nothing selected.
        /// </summary>
        public void SelectBuildingByID(int slotID)
        {
            UnSelectBuilding();
            BuildingEntity entity = null;
            if (buildingDic.TryGetValue(slotID, out entity) && entity != null)
            {
                entity.Select(true);
                CurrentSelectBuildingSlotID = slotID;
            }
        }

        public void OnUpdate()
        {
            foreach (var kv in buildingDic)
                kv.Value.OnUpdate();
        }

        /// <summary>
        /// Full deselection through Select(false), which also informs the Lua entity. Does nothing
        /// when no slot is selected.
        /// </summary>
        public void UnSelectBuilding()
        {
            if (CurrentSelectBuildingSlotID == InvalidBuildingSlotID)
                return;
            BuildingEntity entity = null;
            if (buildingDic.TryGetValue(CurrentSelectBuildingSlotID, out entity) && entity != null)
                entity.Select(false);

            CurrentSelectBuildingSlotID = InvalidBuildingSlotID;
        }

        /// <summary>
        /// A lighter reset than UnSelectBuilding: only UpdateAnimation(false) runs. The animator
        /// parameters and draw order reset, but the Lua entity is not told and the animators keep
        /// their enabled state.
        /// </summary>
        public void ClearCurrentSelect()
        {
            BuildingEntity entity = null;
            if (buildingDic.TryGetValue(CurrentSelectBuildingSlotID, out entity) && entity != null)
                entity.UpdateAnimation(false);
            CurrentSelectBuildingSlotID = InvalidBuildingSlotID;

        }

        /// <summary>
        /// Drops the references only; the building objects are neither destroyed nor returned to
        /// the pool here.
        /// </summary>
        public void Clear()
        {
            buildingDic.Clear();
            CurrentSelectBuildingSlotID = InvalidBuildingSlotID;
            isInited = false;
        }
    }
}
