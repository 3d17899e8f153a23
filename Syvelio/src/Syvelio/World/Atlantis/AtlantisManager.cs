/*
 * Builds the Atlantis landmark, a central throne plus towers, lazily: CreateAtlantisWorld only
 * stores entries parsed from a Lua config, and models are spawned when the camera focus first
 * falls inside a 100-by-100 cell square centred on cell (600, 600). RegisterEvent must run first,
 * since it sets up that square and subscribes to focus changes. Creation runs as a coroutine that
 * spawns one model per frame and then reports every spawned model to Lua again, one per frame. A
 * flag prevents a second build until the instance is reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Syvelio.Common;
using Syvelio.GameState;
using LuaInterface;

namespace Syvelio.World.Atlantis
{
    /// <summary>
    /// 亚特兰蒂斯管理器
    /// </summary>
    class AtlantisManager : TSingleton<AtlantisManager>
    {
        Transform atlantisRoot;
        GameObject atlantisThroneRoot; //宝座根节点
        /// <summary>
        /// Set as soon as the focus enters the range, before the coroutine runs, so later focus
        /// changes never start a second build.
        /// </summary>
        bool isAtlantisWorldCreated = false;
        Rect atlantisWorldRect = new Rect();
        List<AtlantisModelData> towerDataList = new List<AtlantisModelData>();
        /// <summary>
        /// Spawned entities keyed by config id; the throne is stored under id 0.
        /// </summary>
        Dictionary<int, WorldMapEntity> towerDic = new Dictionary<int, WorldMapEntity>();

        public Transform AtlantisRoot
        {
            get
            {
                if (atlantisRoot == null)
                {
                    // Reuses an AtlantisRoot already present under the scene root; otherwise
                    // creates one at world height 12.
                    GameObject rootGo = GameObject.Find("GameRoot/WorldScene/SceneRoot/AtlantisRoot");

                    if (rootGo == null)
                    {
                        rootGo = new GameObject("AtlantisRoot");
                        rootGo.transform.SetParent(WorldSceneManager.instance.SceneRootGo.transform, false);
                        rootGo.transform.position = new Vector3(0, 12, 0);
                    }

                    atlantisRoot = rootGo.transform;
                }
                return atlantisRoot;
            }
        }

        protected override void OnResetInstance()
        {
            isAtlantisWorldCreated = false;
            towerDataList.Clear();
            towerDic.Clear();
            atlantisRoot = null;
        }

        public void RegisterEvent()
        {
            // Size is set before center, so assigning the center moves the 100-wide square to span
            // cells 550 to 650 on both axes.
            atlantisWorldRect.size = new Vector2(100, 100);
            atlantisWorldRect.center = new Vector2(600, 600);
            TSingleton<WorldMiniLandManager>.Instance.OnFocusCoordChanged += OnFocusCoordChanged;
        }

        void OnFocusCoordChanged(CPoint newCoord)
        {
            if (isAtlantisWorldCreated)
            {
                return;
            }

            //摄像机对焦点位置           
            Vector3 pos = WorldSceneManager.instance.GetWorldCameraFocusPos();
            // Converts world units back to cells and copies map Z into Y, because the Vector2
            // parameter keeps only x and y: a focus at cell (600, 0, 580) is tested as (600, 580).
            Vector3 cellPos = pos / WorldSceneModel.LogicToWorldRatio;
            cellPos.y = cellPos.z;

            if (IsCellPosInAtlantisRange(cellPos))
            {
                isAtlantisWorldCreated = true;
                // The build is spread over frames through the Root's coroutine runner.
                TSingletonMono<Root>.Instance.StartCoroutineJob(TryCreateAtlantisWorld());              
            }
        }

        IEnumerator TryCreateAtlantisWorld()
        {
            //创建塔
            for (int i = 0; i < towerDataList.Count; i++)
            {
                AtlantisModelData towerData = towerDataList[i];
                
                // Id 0 marks the central throne; every other id is a tower.
                if (towerData.id == 0)
                {
                    CreateAtlantis(towerData.id, new Vector3(towerData.cellX, 0, towerData.cellY), towerData.prefabPath, towerData.rotate);
                }
                else
                {
                    CreateAtlantisTower(towerData.id, new Vector3(towerData.cellX, 0, towerData.cellY), towerData.prefabPath, towerData.rotate);
                }
                // Yielding after each model spreads the prefab loads across frames.
                yield return null;
            }

            //触发建筑模型就绪回调
            Dictionary<int, WorldMapEntity>.Enumerator it = towerDic.GetEnumerator();
            while (it.MoveNext())
            {
                var entity = it.Current.Value;
                NotifyModelReady((int)entity.id, entity.cachedGameObject);
                yield return null;
            }
        }

        public void CreateAtlantisWorld(LuaTable cfg)
        {
            LuaDictTable cfgtable = cfg.ToDictTable();

            var it = cfgtable.GetEnumerator();

            while (it.MoveNext())
            {
                // A bad entry is logged and skipped so the remaining entries still load; new
                // entries are appended to any already stored.
                try
                {
                    LuaTable table = it.Current.Value as LuaTable;

                    // Each field goes through ToString and int.Parse, so a missing key or a
                    // non-integer value throws into the catch below.
                    int id = int.Parse(table["id"].ToString());
                    string prefabPath = table["prefabPath"].ToString();
                    int rotate = int.Parse(table["rotate"].ToString());
                    int cellX = int.Parse(table["cellX"].ToString());
                    int cellY = int.Parse(table["cellY"].ToString());

                    AtlantisModelData atlantis = new AtlantisModelData();
                    atlantis.id = id;
                    atlantis.prefabPath = prefabPath;
                    atlantis.rotate = rotate;
                    atlantis.cellX = cellX;
                    atlantis.cellY = cellY;

                    towerDataList.Add(atlantis);
                }
                catch (System.Exception e)
                {
                    Debug.LogError("CreateAtlantisWorld: " + e.ToString());
                }
            }
        }

        /// <summary>
        /// 创建中间宝座
        /// </summary>
        private void CreateAtlantis(int id, Vector3 cellPos, string prefab, int rotate)
        {
            // Only the first throne entry is built; later id-0 entries are ignored while the
            // parent object exists.
            if (atlantisThroneRoot == null)
            {
                atlantisThroneRoot = new GameObject("FakeThroneParent");
                atlantisThroneRoot.transform.SetParent(AtlantisRoot.transform, false);

                GameObject go = ResourceManager.Instance.loadGameObject(prefab);
                go.transform.SetParent(atlantisThroneRoot.transform, false);
                // Cell coordinates multiplied by LogicToWorldRatio give the local offset under the
                // parent.
                go.transform.localPosition = cellPos * WorldSceneModel.LogicToWorldRatio;

                global::World.WorldMapThrone throneEntity = go.AddComponent<global::World.WorldMapThrone>();
                throneEntity.mIsLoaded = true;
                throneEntity.init(id, cellPos);
                towerDic[id] = throneEntity;
                NotifyModelReady(id, go);
            }
        }

        /// <summary>
        /// 创建塔
        /// </summary>
        private void CreateAtlantisTower(int id, Vector3 cellPos, string prefab, int rotate)
        {
            // The rotation is applied only to the model_Root child, around Y by the configured
            // degrees, so the root object itself stays unrotated at its cell position.
            Vector3 euler = new Vector3(0, rotate, 0);

            GameObject go = ResourceManager.Instance.loadGameObject(prefab);
            go.name = string.Format("atlantisTower_{0}", id);
            go.transform.SetParent(AtlantisRoot.transform, false);
            go.transform.localPosition = cellPos * WorldSceneModel.LogicToWorldRatio;
            go.transform.FindChild("model_Root").transform.localEulerAngles = euler;

            WorldMapThroneTower towerEntity = go.AddComponent<WorldMapThroneTower>();
            towerEntity.mIsLoaded = true;
            towerEntity.towerId = id;
            towerEntity.init(id, cellPos);
            towerDic[id] = towerEntity;
            NotifyModelReady(id, go);
        }

        /// <summary>
        /// 建筑创建成功回调
        /// </summary>
        private void NotifyModelReady(int id, UnityEngine.GameObject obj)
        {
            // When Lua is not ready the notification is dropped, not queued.
            if (LuaManager.Instance != null && LuaManager.Instance.IsInited)
            {
                LuaManager.Instance.CallFunction("MapManager.OnAtlantisModelReady", id, obj);
            }
        }

        /// <summary>
        /// 判断格子坐标是否在亚特兰蒂斯范围内
        /// </summary>
        private bool IsCellPosInAtlantisRange(Vector2 cellPos)
        {
            // Rect.Contains includes the minimum edge and excludes the maximum, so cell 550 is
            // inside and cell 650 is not.
            return atlantisWorldRect.Contains(cellPos);
        }
    }

    class AtlantisModelData
    {
        /// <summary>
        /// These defaults stand only until CreateAtlantisWorld overwrites every field from the
        /// config.
        /// </summary>
        public int id = -1;
        public string prefabPath = string.Empty;
        public int rotate = 0;
        public int cellX = 0;
        public int cellY = 0;
    }
}
