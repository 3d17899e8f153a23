/*
 * Shows island models only for the 3×3 block of map areas around the current focus. Island types
 * and positions are read once from Lua tables into dictionaries keyed by type and by area ID.
 * After EnableIsland, each change of focus area recomputes the nine visible areas; the first focus
 * comes from the camera, and later ones come from WorldMiniLandManager events hooked by
 * RegisterEvent. Areas that leave the block hand their entity lists to areas that enter it, and
 * the lists are resized through a small IslandEntity pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using Syvelio.Common;
using World;

namespace Syvelio.World.Island
{
    /// <summary>
    /// 岛屿管理
    /// </summary>
    public class IslandManager : TSingleton<IslandManager>
    {
        private Transform cachedIslandRoot;
        /// <summary>
        /// First of nine consecutive keys, from this value up to 10008, that fill visibleIslandDic
        /// before any real area is shown.
        /// </summary>
        private const uint InvalidAreaIDIndex = 10000;
        private bool isIslandEnabled;

        //岛屿相关配置信息
        private Dictionary<uint, IslandConfig> islandConfigDic = new Dictionary<uint, IslandConfig>();

        //岛屿数据，按区域ID索引
        private Dictionary<uint, List<IslandData>> islandDic = new Dictionary<uint, List<IslandData>>();

        //可见岛屿，实际游戏中需要显示的岛屿，游戏对象池控制
        //按区域ID索引，初始为9个占位区域ID
        private Dictionary<uint, List<IslandEntity>> visibleIslandDic = new Dictionary<uint, List<IslandEntity>>();

        //渲染岛屿相关管理数据
        private int lastFocusAreaID = -1;

        //岛屿实体对象池，结构类属于小型数据结构，不多
        private Queue<IslandEntity> islandEntityPool = new Queue<IslandEntity>();

        protected override void OnCreateInstance()
        {
            Init();
        }

        /// <summary>
        /// Resetting goes through Clear, which keeps islandConfigDic and islandDic, so the Lua
        /// tables are not read again.
        /// </summary>
        protected override void OnResetInstance()
        {
            Clear();
        }

        public Transform IslandRoot
        {
            get
            {
                // Unity's overloaded null check is also true once the root GameObject has been
                // destroyed with the scene, so a new root is built after a scene change as well as
                // after Clear.
                if (cachedIslandRoot == null)
                {
                    GameObject obj = new GameObject("IslandRoot");
                    cachedIslandRoot = obj.transform;
                    // cachedIslandRoot is already set at this point, so going through the property
                    // again does not recurse.
                    IslandRoot.SetParent(WorldSceneManager.instance.CachedTransform, false);
                    /*因为漂浮岛的坐标需要不进行同比缩放，只统一乘以单位，
                     * 因此此处需要加偏移量使其高度与模型准确对应起来*/
                    IslandRoot.localPosition = new Vector3(0, 8, 0);
                }
                return cachedIslandRoot;
            }
        }

        /// <summary>
        /// 岛屿区域显示宽度
        /// </summary>
        public static uint IslandAreaWidth { get; private set; }

        /// <summary>
        /// 岛屿区域显示高度
        /// </summary>
        public static uint IslandAreaHeight { get; private set; }

        /// <summary>
        /// 每个区域岛屿数量的最大值
        /// </summary>
        public static uint IslandPerArea { get; private set; }

        /// <summary>
        /// 岛屿区域列数
        /// </summary>
        public static uint IslandColumns { get; private set; }
        
        /// <summary>
        /// 岛屿区域行数
        /// </summary>
        public static uint IslandRows { get; private set; }

        /// <summary>
        /// Order matters. Island data looks up each island's config by type, so the configs must
        /// load first. The area sizes and column count are set inside InitIslandData before its
        /// positions are converted.
        /// </summary>
        private void Init()
        {
            // 1、初始化岛屿配置
            InitIslandConfig();
            // 2、初始化岛屿数据
            InitIslandData();
            // 3、初始化岛屿，用于显示和统一管理
            InitIslandEntity();
        }

        /// <summary>
        /// Must be called separately from creation; until then, focus changes never reach this
        /// manager.
        /// </summary>
        public void RegisterEvent()
        {
            TSingleton<WorldMiniLandManager>.Instance.OnFocusCoordChanged += OnFocusCoordChanged;
        }

        private void OnFocusCoordChanged(CPoint newCoord)
        {
            //如果岛屿未启用则直接返回
            if (!isIslandEnabled)
                return;

            //将焦点坐标转为世界地图场景坐标
            Vector3 focusCellPos = WorldMiniLandManager.ConvertMiniCoordToCellPos(newCoord);

            //计算焦点坐标所属的区域ID
            int focusAreaID = ConvertCellPosToIslandAreaID(focusCellPos);
            // Moving within the same area changes nothing, so the nine-area refresh runs only when
            // the focus crosses into another area.
            if (focusAreaID == lastFocusAreaID)
                return;

            //更新需要显示的岛屿
            UpdateVisibleIsland((uint)focusAreaID);

            lastFocusAreaID = focusAreaID;
        }

        public void EnableIsland()
        {
            // A second call does nothing; Clear resets the flag and lastFocusAreaID, so enabling
            // again rebuilds the block from the camera.
            if (isIslandEnabled)
                return;
            isIslandEnabled = true;

            //计算初次摄像机聚焦的区域
            Vector3 cameraFocusPos = WorldSceneManager.instance.GetWorldCameraFocusPos();
            //将世界坐标转为实际逻辑单元格坐标
            Vector3 cameraCellPos = cameraFocusPos / (float)WorldSceneModel.LogicToWorldRatio;

            // The camera position is in world units, so dividing by LogicToWorldRatio gives cell
            // units, the inverse of the scaling IslandEntity applies when placing models.
            int focusAreaID = ConvertCellPosToIslandAreaID(cameraCellPos);
            if (focusAreaID == lastFocusAreaID)
                return;

            //更新需要显示的岛屿
            UpdateVisibleIsland((uint)focusAreaID);

            lastFocusAreaID = focusAreaID;
        }

        /// <summary>
        /// 将实际逻辑单元格坐标转为区域ID
        /// </summary>
        /// <param name="cellPos">实际逻辑单元格坐标</param>
        /// <returns></returns>
        public static int ConvertCellPosToIslandAreaID(Vector3 cellPos)
        {
            // Areas form a row-major grid numbered from 1. For example, with 60-cell areas and 20
            // columns, cell (130, 0, 70) lies in column 2, row 1, so its ID is 1 + 2 + 1 × 20 =
            // 23. A coordinate exactly on a border belongs to the area that starts there.
            CPoint areaCoord = new CPoint(Mathf.FloorToInt(cellPos.x / IslandAreaWidth),
                Mathf.FloorToInt(cellPos.z / IslandAreaHeight));
            return (int)(1 + areaCoord.x + areaCoord.y * IslandColumns);
        }

        /// <summary>
        /// 将区域ID转为世界场景中的坐标
        /// 实际逻辑中只有相对坐标（相对于各个区域），因此需要偏移一下
        /// </summary>
        /// <param name="areaID"></param>
        /// <returns></returns>
        public static Vector3 ConvertIslandAreaIDToCellPos(uint areaID)
        {
            // Inverse of ConvertCellPosToIslandAreaID for IDs from 1 up, returning the area's
            // lower-left corner in cells: with 20 columns, ID 23 gives row 1, column 2, so (120,
            // 0, 60).
            uint areaRowIndex = (areaID - 1) / IslandColumns;
            uint areaColumnIndex = (areaID - 1) % IslandColumns;
            return new Vector3(areaColumnIndex * IslandAreaWidth, 0, areaRowIndex * IslandAreaHeight);
        }

        /// <summary>
        /// 将岛屿区域坐标转为区域ID
        /// </summary>
        /// <returns></returns>
        public static uint ConvertAreaCoordToIslandAreaID(CPoint areaCoord)
        {
            return (uint)(1 + areaCoord.x + areaCoord.y * IslandColumns);
        }


        /// <summary>
        /// 将区域转为岛屿坐标
        /// </summary>
        /// <returns></returns>
        public static CPoint ConvertIslandAreaIDToAreaCoord(uint areaID)
        {
            uint areaRowIndex = (areaID - 1) / IslandColumns;
            uint areaColumnIndex = (areaID - 1) % IslandColumns;
            return new CPoint(areaColumnIndex, areaRowIndex);
        }


        /// <summary>
        /// 初始化岛屿配置信息
        /// </summary>
        private void InitIslandConfig()
        {
            // Each row of cfg_island_type becomes one IslandConfig keyed by its id; basex and
            // basey become the X and Z of BasePosOffset.
            LuaTable tb = TSingleton<LuaManager>.Instance.GetTable("cfg_island_type");
            LuaDictTable dictTb = tb.ToDictTable();

            foreach (System.Collections.DictionaryEntry entry in dictTb)
            {
                LuaTable linTb = (entry.Value as LuaTable);
                try
                {
                    uint tableId = uint.Parse(linTb["id"].ToString());
                    uint tableX = uint.Parse(linTb["basex"].ToString());
                    uint tableY = uint.Parse(linTb["basey"].ToString());
                    string tablePath = linTb["path"].ToString();
                    string basepath = linTb["basepath"].ToString();

                    //创建岛屿类型
                    IslandConfig islandConfig = new IslandConfig()
                    {
                        IslandType = tableId,
                        ModelPath = tablePath,
                        BasePath = basepath,
                        BasePosOffset = new Vector3(tableX, 0, tableY)
                    };
                    // Indexer assignment means a repeated id keeps the last row read instead of
                    // throwing.
                    islandConfigDic[tableId] = islandConfig;
                }
                catch (Exception e)
                {
                    // A row that fails to parse, such as one with a missing field or non-numeric
                    // text, is logged and skipped, and the other rows still load.
                    Debug.Log("InitIslandConfig " + e);
                }
            }
            tb.Dispose();
            dictTb.Dispose();
        }

        /// <summary>
        /// 初始化岛屿数据
        /// </summary>
        private void InitIslandData()
        {
            //岛屿每个区域的宽高确定
            IslandAreaWidth = 60;
            // The column and row counts below use integer division, so any leftover strip is
            // outside the grid: a width of 1250 cells gives 20 columns.
            IslandAreaHeight = 60;

            //地图可分为多少列
            IslandColumns = (uint)WorldSceneModel.Map_Width / IslandAreaWidth;

            //地图可分为多少行
            IslandRows = (uint)WorldSceneModel.Map_Height / IslandAreaHeight;

            // Each cfg_island_pos row gives an island's area, its type and its position inside
            // that area.
            LuaTable tb = TSingleton<LuaManager>.Instance.GetTable("cfg_island_pos");
            LuaDictTable dictTb = tb.ToDictTable();
            foreach (System.Collections.DictionaryEntry entry in dictTb)
            {
                LuaTable linTb = (entry.Value as LuaTable);
                try
                {
                    uint tableId = uint.Parse(linTb["id"].ToString());
                    uint tableAreaId = uint.Parse(linTb["areaid"].ToString());
                    uint tableX = uint.Parse(linTb["posx"].ToString());
                    uint tableY = uint.Parse(linTb["posy"].ToString());
                    uint tableType = uint.Parse(linTb["landtype"].ToString());
                    IslandData islandData = new IslandData()
                    {
                        ID = tableId,
                        AreaID = tableAreaId,
                        IslandType = tableType,
                        Pos = new Vector3(tableX, 0, tableY)
                    };

                    // Stored positions are relative to their area, so the area's lower-left corner
                    // is added: with 20 columns, posx 10 and posy 5 in area 23 become (130, 0,
                    // 65).
                    islandData.Pos += GetIslandAreaOriginPos(tableAreaId);
                    // An unknown landtype throws KeyNotFoundException here, and the catch below
                    // turns it into a logged, skipped island.
                    islandData.Config = islandConfigDic[islandData.IslandType];

                    if (!islandDic.ContainsKey(tableAreaId))
                    {
                        islandDic[tableAreaId] = new List<IslandData>();
                    }
                    islandDic[tableAreaId].Add(islandData);
                }
                catch (Exception e)
                {
                    Debug.Log("InitIslandConfig " + e);
                }
            }
            tb.Dispose();
            dictTb.Dispose();
        }

        /// <summary>
        /// 初始化岛屿实体，这里数量需要特别注意
        /// 将区域ID对应添加到visibleIslandDic中
        /// </summary>
        private void InitIslandEntity()
        {
            // Creates one key per slot of the 3×3 block, each with an empty list; the first
            // UpdateVisibleIsland treats them all as leaving areas and reuses their lists for the
            // real areas.
            for (uint areaID = IslandManager.InvalidAreaIDIndex; areaID < 10009; ++areaID)
            {
                List<IslandEntity> islandEntityList = new List<IslandEntity>();
                visibleIslandDic[areaID] = islandEntityList;
            }
        }

        /// <summary>
        /// 根据给定区域，刷新9个正方区域的可见岛屿
        /// </summary>
        /// <param name="focusAreaID"></param>
        private void UpdateVisibleIsland(uint focusAreaID)
        {
            //计算中心点区域ID所属的可见区域，这里包含其本身
            HashSet<uint> newVisibleIslandSet = GetVisibleAreaIDSet(focusAreaID);

            //获得区域ID集合
            HashSet<uint> oldVisibleIslandSet = new HashSet<uint>(visibleIslandDic.Keys);

            //集合差，为旧集合需要删除的数据和需要添加的数据，为了方便后期替换操作故添加更新集合
            List<uint> deleteKeys = null;
            List<uint> addKeys = null;
            // Areas visible both before and after keep their keys. Each leaving area is paired
            // below with one entering area, which takes over its list, so the dictionary's entry
            // count never changes.
            SetDiff(oldVisibleIslandSet, newVisibleIslandSet, out deleteKeys, out addKeys);

            int newIslandCount = 0;
            // Pairing stops when either list runs out; with fewer than three columns or rows,
            // wrapped neighbours coincide, fewer areas enter than leave, and the extra old keys
            // stay.
            for (int i = 0; i < deleteKeys.Count && addKeys.Count > 0; ++i)
            {
                uint deleteKey = deleteKeys[i];
                
                //旧Value中总会存在删除的Key
                List<IslandEntity> entityValue = visibleIslandDic[deleteKey];

                uint addKey = addKeys[addKeys.Count - 1];
                addKeys.RemoveAt(addKeys.Count - 1);

                List<IslandData> islandDataValue = null;
                // An area with no configured islands gets a count of zero, which empties the
                // reused list.
                if (islandDic.TryGetValue(addKey, out islandDataValue))
                {
                    newIslandCount = islandDataValue.Count;
                }
                else
                {
                    newIslandCount = 0;
                }

                if (entityValue.Count < newIslandCount)
                {
                    //从对象池中重新获取并更新数据
                    for (int alterCount = newIslandCount - entityValue.Count, j = 0; j < alterCount; ++j)
                    {
                        entityValue.Add(GetEntityFromPool());
                    }
                }
                else if (entityValue.Count > newIslandCount)
                {
                    int removeCount = entityValue.Count - newIslandCount;
                    int lastOldIndex = entityValue.Count - 1;
                    // Entities are removed from the end so earlier indices stay valid: 5 entities
                    // and 2 islands give removeCount 3 and j = 4, 3, 2.
                    for (int j = lastOldIndex; j > lastOldIndex - removeCount; --j)
                    {
                        ReturnEntityToPool(entityValue[j]);
                        entityValue.RemoveAt(j);
                    }
                }

                //为每个岛屿实体操作，更新数据状态等
                for (int j = 0; j < newIslandCount; ++j)
                {
                    // Entity j takes island j of the area; a reused entity keeps its model when
                    // the new island uses the same model path.
                    IslandEntity islandEntity = entityValue[j];
                    IslandData islandData = islandDataValue[j];

                    //此处会刷新OnEnable，需要后判断
                    islandEntity.UpdateData(islandData);
                }

                visibleIslandDic[addKey] = entityValue;
                visibleIslandDic.Remove(deleteKey);
            }
        }

        /// <summary>
        /// 获得以给定区域为中心的9个区域ID集合
        /// </summary>
        /// <param name="focusAreaID"></param>
        /// <returns></returns>
        private HashSet<uint> GetVisibleAreaIDSet(uint focusAreaID)
        {
            HashSet<uint> visibleSet = new HashSet<uint>();
            CPoint focusAreaCoord = ConvertIslandAreaIDToAreaCoord(focusAreaID);

            //岛屿的世界地图是圆球，那么可以在众多区域循环。
            for (int i = -1; i < 2; ++i)
            {
                for (int j = -1; j < 2; ++j)
                {
                    //求余运算避免舍去无效区域
                    long tempX = focusAreaCoord.x + IslandColumns + i;
                    // Adding IslandColumns before the modulo keeps the value non-negative: with 20
                    // columns, a focus in column 0 and i = -1 gives (0 + 20 - 1) % 20 = 19, the
                    // last column.
                    tempX = tempX % IslandColumns;

                    long tempY = focusAreaCoord.y + IslandRows + j;
                    // Rows wrap the same way; with fewer than three columns or rows, the set holds
                    // fewer than nine IDs.
                    tempY = tempY % IslandRows;

                    uint areaID = (uint)(1 + tempX + tempY * IslandColumns);
                    visibleSet.Add(areaID);
                }
            }
            return visibleSet;
        }

        /// <summary>
        /// 获得该岛屿区域左下角在世界地图上的坐标，也是该岛屿区域最左下角
        /// </summary>
        /// <param name="areaID"></param>
        /// <returns></returns>
        private Vector3 GetIslandAreaOriginPos(uint areaID)
        {
            return ConvertIslandAreaIDToCellPos(areaID);
        }

        /// <summary>
        /// 获得两个集合删除集和添加集
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oldSet">旧集合</param>
        /// <param name="newSet">新集合</param>
        /// <param name="deleteItems">删除集</param>
        /// <param name="addItems">添加集</param>
        public static void SetDiff<T>(HashSet<T> oldSet, HashSet<T> newSet, out List<T> deleteItems, out List<T> addItems)
        {
            // Both outputs are new lists in the sets' enumeration order; items that are in both
            // sets appear in neither list.
            deleteItems = new List<T>();
            addItems = new List<T>();

            foreach (var oldItem in oldSet)
            {
                if (!newSet.Contains(oldItem))
                {
                    deleteItems.Add(oldItem);
                }
            }

            foreach (var newItem in newSet)
            {
                if (!oldSet.Contains(newItem))
                {
                    addItems.Add(newItem);
                }
            }
        }

        public void Clear()
        {
            // Resetting these lets the next EnableIsland recompute the focus from scratch and lets
            // IslandRoot build a new root.
            isIslandEnabled = false;
            cachedIslandRoot = null;
            lastFocusAreaID = -1;

            //将所有可见对象清空并放入对象池
            foreach (KeyValuePair<uint, List<IslandEntity>> entry in visibleIslandDic)
            {
                foreach (var item in entry.Value)
                {
                    // quit is true, so models are not handed back to ResourcePoolManager; each
                    // entity only drops its references.
                    ReturnEntityToPool(item, true);
                }
                entry.Value.Clear();
            }

            //重置visibleIslandDic的占位区域ID
            List<List<IslandEntity>> islandEntityList = new List<List<IslandEntity>>(visibleIslandDic.Values);
            // The nine list objects, now empty, go back under the starting keys; this relies on
            // the dictionary always holding exactly nine lists.
            visibleIslandDic.Clear();
            for (uint areaID = IslandManager.InvalidAreaIDIndex; areaID < 10009; ++areaID)
            {
                visibleIslandDic[areaID] = islandEntityList[(int)(areaID - InvalidAreaIDIndex)];
            }

            // Entities queued just above are discarded as well, so the pool starts empty after a
            // clear.
            islandEntityPool.Clear();
        }

        private IslandEntity GetEntityFromPool()
        {
            IslandEntity entity = null;
            if (islandEntityPool.Count > 0)
            {
                entity = islandEntityPool.Dequeue();
            }
            else
            {
                entity = new IslandEntity();
            }

            return entity;
        }

        private void ReturnEntityToPool(IslandEntity entity, bool quit = false)
        {
            if (entity == null)
                return;

            //如果不退出岛屿功能或退出场景，那么修改岛屿子节点状态，在退出场景会直接销毁
            entity.Clear(quit);
            islandEntityPool.Enqueue(entity);
        }
    }
}
