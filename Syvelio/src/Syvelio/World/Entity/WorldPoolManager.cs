/*
 * Holds client copies of world-map entities by entity type and id; they are built or refreshed
 * from Lua tables and attached to the mini-land manager. Removed entries go into a pool per type
 * and are refilled through updateInfo when a new id of that type arrives, so one EntityData object
 * can serve several ids over time. On each change of land, the manager rebuilds the hashes of the
 * 3-by-3 areas around the focus, wrapping at world edges, and CleanUpInvalidData drops the
 * entities of one type that lie outside them. EntityData subclasses turn cell coordinates into
 * positions and read their own extra fields after the base update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Syvelio.Common;
using Syvelio.World;

namespace Syvelio.World.Entity
{
    /// <summary>
    /// Pool of stacks keyed by a type value; items are handed out last-in, first-out.
    /// </summary>
    public class WorldPoolManager<T1, T2>
    {
        Dictionary<T1, Stack<T2>> data = new Dictionary<T1, Stack<T2>>();

        public T2 Get(T1 type)
        {
            // Returns default(T2), which is null for reference types, both for an unknown key and
            // for an empty stack, so callers must check the result.
            T2 go = default(T2);

            if (data.ContainsKey(type))
            {
                if (data[type].Count > 0)
                {
                    go = data[type].Pop();
                }
            }
            else
            {
                go = default(T2);
            }

            return go;
        }

        /// <summary>
        /// Pushes without checking for duplicates, so an item added twice can be handed out twice.
        /// </summary>
        public void Add(T1 type, T2 go)
        {
            if (!data.ContainsKey(type))
            {
                Stack<T2> list = new Stack<T2>();
                list.Push(go);
                data[type] = list;
            }
            else
            {
                data[type].Push(go);
            }
        }

        public void Clear()
        {
            data.Clear();
        }
    }

    public class EntityDataManager : IManager
    {
        /// <summary>
        /// The outer key is the WorldEntityType as an int; the inner key is the entity id.
        /// </summary>
        Dictionary<int, Dictionary<uint, EntityData>> entityDataDic = new Dictionary<int, Dictionary<uint, EntityData>>();
        /// <summary>
        /// Created on first access to Instance.
        /// </summary>
        static EntityDataManager instance = null;
        WorldPoolManager<int, EntityData> entityDataPool = new WorldPoolManager<int, EntityData>();
        /// <summary>
        /// Hashes of the areas around the focus. The set is empty until the first land change, and
        /// while it is empty CleanUpInvalidData removes every entity of the requested type.
        /// </summary>
        HashSet<uint> validAreaCoordHashs = new HashSet<uint>();

        public EntityDataManager()
        {
            // Starts at (-1, -1) until a focus change copies the scene's current land coordinate.
            CurrentFocusAreaCoord = new CPoint(-1, -1);
        }

        public static EntityDataManager Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new EntityDataManager();
                }
                return instance;
            }
        }

        public void RegisterEvent()
        {
            TSingleton<WorldMiniLandManager>.Instance.OnFocusCoordChanged += OnFocusCoordChanged;
        }

        void OnFocusCoordChanged(CPoint newCoord)
        {
            // The coordinate passed with the event is ignored; the scene's current land coordinate
            // decides, and the set is rebuilt only when that land changes.
            if (CurrentFocusAreaCoord == WorldSceneManager.instance.CurrentLandCoord)
            {
                return;
            }

            CurrentFocusAreaCoord = WorldSceneManager.instance.CurrentLandCoord;

            UpdateValidAreaCoord();            
        }

        private void UpdateValidAreaCoord()
        {
            validAreaCoordHashs.Clear();

            CPoint currentLandCoord = CurrentFocusAreaCoord;
            CPoint areaCount = WorldSceneManager.instance.WorldAreaCount;
            for (int i = -1; i < 2; ++i)
            {
                for (int j = -1; j < 2; ++j)
                {
                    // Adding the area count before the modulo keeps the result non-negative and
                    // wraps at the edges: with 10 areas across, x = 0 and i = -1 give (0 + 10 - 1)
                    // % 10 = 9.
                    int x = currentLandCoord.x + areaCount.x + i;
                    x %= areaCount.x;

                    int y = currentLandCoord.y + areaCount.y + j;
                    y %= areaCount.y;

                    CPoint areaCoord = new CPoint(x, y);
                    // Up to 9 hashes are stored; fewer when the world is less than 3 areas wide or
                    // high and the wrapped coordinates repeat.
                    uint hash = CPoint.GetCoordHash(x, y);
                    validAreaCoordHashs.Add(hash);
                    
                    uint id = WorldSceneManager.instance.GetAreaIDByAreaCoord(areaCoord);
                }
            }
        }

        public void CleanUpInvalidData(WorldEntityType entityType)
        {
            int key = (int)entityType;

            if (!entityDataDic.ContainsKey(key))
            {
                return;
            }

            var dic = entityDataDic[key];
            // Ids are collected first because RemoveEntityData deletes from the dictionary being
            // enumerated, which would break the foreach.
            List<uint> invalidIdlist = new List<uint>();

            foreach (var kvp in dic)
            {
                uint hash = kvp.Value.landCoord.GetCoordHash();

                if (!validAreaCoordHashs.Contains(hash))
                {
                    invalidIdlist.Add(kvp.Key);
                }
            }

            for (int i = 0; i < invalidIdlist.Count; ++i)
            {
                uint id = invalidIdlist[i];
                // Each removal detaches the entity and pushes it into the pool for reuse.
                RemoveEntityData(entityType, id);
            }
        }

        public void UpdateEntityData(WorldEntityType entityType, LuaInterface.LuaTable dataList)
        {
            int key = (int)entityType;
            if (!entityDataDic.ContainsKey(key))
            {
                entityDataDic[key] = new Dictionary<uint, EntityData>();
            }

            Dictionary<uint, EntityData> dic = entityDataDic[key];
            LuaInterface.LuaDictTable ts = dataList.ToDictTable();
            var it = ts.GetEnumerator();
            it.Reset();

            while (it.MoveNext())
            {
                LuaInterface.LuaTable table = it.Current.Value as LuaInterface.LuaTable;

                EntityData data;

                // A missing or non-numeric id throws out of the method, skipping the remaining
                // entries.
                uint dataKey = uint.Parse(table["id"].ToString());
                if (dic.ContainsKey(dataKey))
                {
                    data = dic[dataKey];
                    data.updateInfo(table);
                }
                else
                {
                    // New ids first try a pooled object of the same type, refilled through
                    // updateInfo, which also overwrites its id and type from the table; a new
                    // object is constructed only when the pool is empty.
                    data = entityDataPool.Get(key);

                    if (data == null)
                    {
                        data = CreateEntityData(entityType, table);
                    }
                    else
                    {
                        data.updateInfo(table);
                    }

                    dic[dataKey] = data;
                }

                // Attach runs for both new and updated entries, so the mini-land manager is given
                // every entry in the batch.
                TSingleton<WorldMiniLandManager>.Instance.Attach(data);
            }

            dataList.Dispose();
            ts.Dispose();
        }

        private EntityData CreateEntityData(WorldEntityType entityType, LuaInterface.LuaTable info)
        {
            EntityData entityData = null;
            // Types not listed here leave entityData null, and that null is stored under the id
            // and passed to Attach.
            switch (entityType)
            {
                case WorldEntityType.Resource:
                    entityData = new WorldResourceData(info);
                    break;
                case WorldEntityType.Home:
                    entityData = new WorldHomeData(info);
                    break;
                case WorldEntityType.Monster:
                    entityData = new WorldMonsterData(info);
                    break;
                case WorldEntityType.eAllianceFortress:
                    entityData = new WorldAllianceBuild(info);
                    break;
                case WorldEntityType.eUndergroundPalace:
                    entityData = new WorldUndergroundPalaceData(info);
                    break;
                case WorldEntityType.IsLand:
                    entityData = new WorldIsLandData(info);
                    break;
                case WorldEntityType.MonsterBoss:
                    entityData = new WorldMonsterBossData(info);
                    break;
                case WorldEntityType.IslandFort:
                    entityData = new WorldIslandFortData(info);
                    break;
                case WorldEntityType.SuperPit:
                    entityData = new WorldSuperPit(info);
                    break;
            }
            return entityData;
        }

        public void RemoveEntityData(EntityData data)
        {
            RemoveEntityData(data.type, data.id);
        }

        public void RemoveEntityData(WorldEntityType entityType, uint id)
        {
            int entityTypeNumber = (int)entityType;

            if (!entityDataDic.ContainsKey(entityTypeNumber))
            {
                return;
            }

            Dictionary<uint, EntityData> dic = entityDataDic[entityTypeNumber];

            if (!dic.ContainsKey(id))
            {
                return;
            }

            EntityData entityData = dic[id];

            // Detaching from the mini-land manager comes before pooling, while the entity is still
            // in the dictionary.
            TSingleton<WorldMiniLandManager>.Instance.Detach(entityData);

            // Pooled under its type number so UpdateEntityData can refill it for a later id of the
            // same type.
            entityDataPool.Add(entityTypeNumber, entityData);
            dic.Remove(id);
        }

        public void Refresh()
        {
            // Re-attaches every stored entity of every type without re-reading any data.
            foreach (var kvp in entityDataDic)
            {
                Dictionary<uint, EntityData> dic = kvp.Value;

                foreach (var list in dic)
                {
                    EntityData entityData = list.Value;
                    TSingleton<WorldMiniLandManager>.Instance.Attach(entityData);
                }
            }
        }

        public void Clear()
        {
            // Empties both maps directly; unlike RemoveEntityData, it makes no Detach calls.
            entityDataDic.Clear();
            entityDataPool.Clear();
        }

        public CPoint CurrentFocusAreaCoord { get; private set; }
    }
}

/// <summary>
/// Client-side record of one world-map entity filled from a Lua table: it keeps the table, the raw
/// and cell-snapped world positions, the mini-land coordinate and the land coordinate used for area
/// cleanup.
/// </summary>
public class EntityData : Syvelio.World.IMiniLandEntity
{
    public WorldEntityType EntityType { get { return type; } }
    public uint ID { get { return id; } }
    public CPoint MiniCoord { get { return miniCoord; } }

    public uint id;
    public int areaID;
    public Vector3 pos;
    public Vector3 truthPos;
    public CPoint landCoord;
    public WorldEntityType type;
    public LuaInterface.LuaTable dataTable;

    public string mEntityPath;
    public Vector3 mWorldPos;
    public Vector3 mCellPos;
    private CPoint miniCoord;

    public EntityData(LuaInterface.LuaTable info)
    {
        // Starts at (10000, 10000), so the first update calls Detach unless the converted
        // coordinate happens to equal that value.
        miniCoord = new CPoint(10000, 10000);
        // The virtual update runs here, so subclass overrides execute during base construction; C#
        // has already run the subclass field initialisers, but the subclass constructor bodies run
        // afterwards.
        updateInfo(info);
    }

    public bool Invalid { get; private set; }

    public virtual void updateInfo(LuaInterface.LuaTable info)
    {
        // Clearing Invalid makes a pooled object valid again once it is refilled.
        Invalid = false;
        id = uint.Parse(info["id"].ToString());
        int entityType = int.Parse(info["type"].ToString());
        type = (WorldEntityType)entityType;
        update(info);
    }

    public void Invalidate()
    {
        Invalid = true;
    }

    public virtual void update(LuaInterface.LuaTable info)
    {
        // dataTable must be set before setPos and setPath, which both read from it.
        dataTable = info;
        setPos();
        // truthPos keeps the unsnapped position; SetWorldPos derives the cell-snapped mWorldPos
        // from it.
        truthPos = pos;
        SetWorldPos(truthPos);

        // 超出世界边界了
        if (!WorldSceneModel.isInWorldMap(pos))
        {
            // An out-of-range position is only logged; processing continues with the same
            // position.
            Vector2 worldSize = WorldSceneModel.worldSize;
            Syvelio.Util.Logger.LogError(string.Format(
                "World Entity typd: {0} id: {1} position x: {2}, z: {3}, not in world map range: x: {4}, z: {5}",
                this.GetType(), id, pos.x, pos.z, worldSize.x, worldSize.y));
        }

        CPoint coord = Syvelio.World.WorldMiniLandManager.ConvertWorldPosToMiniCoord(pos);
        // When the mini coordinate changes, the scene entity is detached first, and the new
        // coordinate is stored only afterwards.
        if (coord != miniCoord)
        {
            Detach();
        }

        miniCoord = coord;

        // CleanUpInvalidData compares this land coordinate against the hashes of the areas around
        // the focus.
        CPoint landCoord = WorldSceneManager.instance.GetLandCoordByWorldPos(pos + new Vector3(1, 0, 1));
        this.landCoord = landCoord;
        
        setPath();        
    }

    public virtual void setPos()
    {
        // Missing keys fall back to "0", and TryParse yields 0 on text it cannot parse, so absent
        // or malformed values put the entity at cell (0, 0) with areaID 0.
        object areaid = dataTable["areaid"];
        object cellX = dataTable["cellX"];
        object cellY = dataTable["cellY"];

        string areaidStr = "0";
        string cellXStr = "0";
        string cellYStr = "0";

        if (areaid != null) areaidStr = areaid.ToString();
        if (cellX != null) cellXStr = cellX.ToString();
        if (cellY != null) cellYStr = cellY.ToString();

        int.TryParse(areaidStr, out this.areaID);
        float cx = 0;
        float cy = 0;
        float.TryParse(cellXStr, out cx);
        float.TryParse(cellYStr, out cy);

        pos = new Vector3(cx, 0, cy);
        // Fractional cells are kept: cellX 12.5 becomes world x 12.5 times LogicToWorldRatio.
        pos *= WorldSceneModel.LogicToWorldRatio;
    }

    public void SetWorldPos(Vector3 worldPos, bool adjust = true)
    {
        // Floors each axis: with a ratio of 2, world x 7 gives cell 3.5, floored to 3, and
        // mWorldPos x is 6 when adjust is true; negative values floor downward, so -0.5 becomes
        // -1.
        mCellPos = worldPos / WorldSceneModel.LogicToWorldRatio;
        mCellPos = new Vector3(Mathf.FloorToInt(mCellPos.x), Mathf.FloorToInt(mCellPos.y), Mathf.FloorToInt(mCellPos.z));

        if (adjust)
        {
            mWorldPos = mCellPos * WorldSceneModel.LogicToWorldRatio;
        }
        else
        {
            mWorldPos = worldPos;
        }
    }

    public void setPath()
    {
        // Calls the table's getResPath function; an empty result leaves mEntityPath as it was.
        string path = dataTable.CallFunc("getResPath").ToString();
        if (!string.IsNullOrEmpty(path))
        {
            mEntityPath = path;
        }
    }

    /// <summary>
    /// Base entities report 0; the subclasses that override this return their tid.
    /// </summary>
    public virtual uint getIdentity()
    {
        return 0;
    }

    public void Attach()
    {
        WorldSceneManager.instance.AttachMapEntity(this);
    }

    public void Detach()
    {
        WorldSceneManager.instance.DetachMapEntity(this);
    }

    public void UpdateMapEntity()
    {
        WorldSceneManager.instance.UpdateMapEntity(this);
    }
}

public class WorldHomeData : EntityData
{
    public WorldHomeData(LuaInterface.LuaTable info)
        : base(info)
    {

    }
}

/// <summary>
/// Resource entity that, after the base update, reads owner, tid, an island model path and X/Y
/// offsets; all are required, and a missing key throws from ToString or Parse.
/// </summary>
public class WorldResourceData : WorldHomeData
{
    public uint resType;
    public uint ownerID;
    public string resIslandPath = string.Empty;
    public float resOffsetX;
    public float resOffsetY;

    public WorldResourceData(LuaInterface.LuaTable info)
        : base(info)
    {

    }

    public override void update(LuaInterface.LuaTable info)
    {
        // The base update runs first so dataTable is set before these reads.
        base.update(info);

        ownerID = uint.Parse(dataTable["owner"].ToString());
        resType = uint.Parse(dataTable["tid"].ToString());
        resIslandPath = dataTable["resIslandPath"].ToString();
        resOffsetX = float.Parse(dataTable["resOffsetX"].ToString());
        resOffsetY = float.Parse(dataTable["resOffsetY"].ToString());
    }

    public override uint getIdentity()
    {
        return resType;
    }
}

/// <summary>
/// Monster entity that reads the same extra fields as a resource except the owner, with the same
/// strict parsing.
/// </summary>
public class WorldMonsterData : WorldHomeData
{
    public uint resType;
    public string resIslandPath = string.Empty;
    public float resOffsetX;
    public float resOffsetY;

    public WorldMonsterData(LuaInterface.LuaTable info)
        : base(info)
    {

    }

    public override void update(LuaInterface.LuaTable info)
    {
        base.update(info);
        resType = uint.Parse(dataTable["tid"].ToString());
        resIslandPath = dataTable["resIslandPath"].ToString();
        resOffsetX = float.Parse(dataTable["resOffsetX"].ToString());
        resOffsetY = float.Parse(dataTable["resOffsetY"].ToString());
    }

    public override uint getIdentity()
    {
        return resType;
    }
}

/// <summary>
/// Island entity whose setPos ignores areaid, so areaID keeps its previous value: 0 for a new
/// object, or the earlier id's value for a pooled one.
/// </summary>
public class WorldIsLandData : WorldHomeData
{
    /// <summary>
    /// Initialised before the base constructor runs, so the tid read in update replaces this 1
    /// during construction.
    /// </summary>
    private uint islandType = 1;
    public WorldIsLandData(LuaInterface.LuaTable info)
        : base(info)
    {

    }

    public override void update(LuaInterface.LuaTable info)
    {
        base.update(info);
        islandType = uint.Parse(dataTable["tid"].ToString());
    }

    public override void setPos()
    {
        object cellX = dataTable["cellX"];
        object cellY = dataTable["cellY"];

        string cellXStr = "0";
        string cellYStr = "0";

        if (cellX != null) cellXStr = cellX.ToString();
        if (cellY != null) cellYStr = cellY.ToString();

        float cx = 0;
        float cy = 0;
        float.TryParse(cellXStr, out cx);
        float.TryParse(cellYStr, out cy);

        pos = new Vector3(cx, 0, cy);
        pos *= WorldSceneModel.LogicToWorldRatio;
    }

    public override uint getIdentity()
    {
        return islandType;
    }
}

/// <summary>
/// Monster boss entity: after the base update it parses areaid with int.Parse, so unlike the base
/// setPos, a missing or malformed areaid throws here.
/// </summary>
public class WorldMonsterBossData : WorldHomeData
{
    /// <summary>
    /// Overwritten by tid during construction, like the island type.
    /// </summary>
    private uint monsterBossType = 1;
    public WorldMonsterBossData(LuaInterface.LuaTable info)
        : base(info)
    {

    }

    public override void update(LuaInterface.LuaTable info)
    {
        base.update(info);
        monsterBossType = uint.Parse(dataTable["tid"].ToString());
        areaID = int.Parse(dataTable["areaid"].ToString());
    }

    public override void setPos()
    {
        object cellX = dataTable["cellX"];
        object cellY = dataTable["cellY"];

        string cellXStr = "0";
        string cellYStr = "0";

        if (cellX != null) cellXStr = cellX.ToString();
        if (cellY != null) cellYStr = cellY.ToString();

        float cx = 0;
        float cy = 0;
        float.TryParse(cellXStr, out cx);
        float.TryParse(cellYStr, out cy);

        pos = new Vector3(cx, 0, cy);
        pos *= WorldSceneModel.LogicToWorldRatio;
    }

    public override uint getIdentity()
    {
        return monsterBossType;
    }
}

/// <summary>
/// Underground palace entity: its position comes only from cellX/cellY, and areaid is then required
/// and parsed strictly in update.
/// </summary>
public class WorldUndergroundPalaceData : WorldHomeData
{
    public WorldUndergroundPalaceData(LuaInterface.LuaTable info)
        : base(info)
    {

    }

    public override void update(LuaInterface.LuaTable info)
    {
        base.update(info);
        areaID = int.Parse(dataTable["areaid"].ToString());
    }

    public override void setPos()
    {
        object cellX = dataTable["cellX"];
        object cellY = dataTable["cellY"];

        string cellXStr = "0";
        string cellYStr = "0";

        if (cellX != null) cellXStr = cellX.ToString();
        if (cellY != null) cellYStr = cellY.ToString();

        float cx = 0;
        float cy = 0;
        float.TryParse(cellXStr, out cx);
        float.TryParse(cellYStr, out cy);

        pos = new Vector3(cx, 0, cy);
        pos *= WorldSceneModel.LogicToWorldRatio;
    }
}

/// <summary>
/// Alliance fortress entity: update forces areaID to 0 after the base update, whatever the table
/// holds.
/// </summary>
public class WorldAllianceBuild : WorldHomeData
{
    uint allianceID;
    uint fortressID;


    public WorldAllianceBuild(LuaInterface.LuaTable info)
        : base(info)
    {

    }

    public override void update(LuaInterface.LuaTable info)
    {
        base.update(info);
        areaID = 0;
    }

    public override void setPos()
    {
        object cellX = dataTable["cellX"];
        object cellY = dataTable["cellY"];

        string cellXStr = "0";
        string cellYStr = "0";

        if (cellX != null) cellXStr = cellX.ToString();
        if (cellY != null) cellYStr = cellY.ToString();

        float cx = 0;
        float cy = 0;
        float.TryParse(cellXStr, out cx);
        float.TryParse(cellYStr, out cy);

        pos = new Vector3(cx, 0, cy);
        pos *= WorldSceneModel.LogicToWorldRatio;
    }
}

/// <summary>
/// Super pit entity: allianceID and areaid keys are required and both are parsed strictly after the
/// base update.
/// </summary>
public class WorldSuperPit : WorldHomeData
{
    uint allianceID;
    
    public WorldSuperPit(LuaInterface.LuaTable info)
        : base(info)
    {

    }

    public override void update(LuaInterface.LuaTable info)
    {
        base.update(info);

        allianceID = uint.Parse(dataTable["allianceID"].ToString());
        areaID = int.Parse(dataTable["areaid"].ToString());
    }

    public override void setPos()
    {
        object cellX = dataTable["cellX"];
        object cellY = dataTable["cellY"];

        string cellXStr = "0";
        string cellYStr = "0";

        if (cellX != null) cellXStr = cellX.ToString();
        if (cellY != null) cellYStr = cellY.ToString();

        float cx = 0;
        float cy = 0;
        float.TryParse(cellXStr, out cx);
        float.TryParse(cellYStr, out cy);

        pos = new Vector3(cx, 0, cy);
        pos *= WorldSceneModel.LogicToWorldRatio;
    }
}
