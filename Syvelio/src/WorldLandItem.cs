/*
 * Manages one tile of a wrapping world map and the entities shown on it. Callers queue entity data
 * with AttachMapEntity, and Update turns a few queued entries per frame into WorldMapEntity
 * objects through LoadMapEntity. A new instance is made only when no pooled instance shares the
 * data's identity. DetachMapEntity hides an entity and returns it to a pool kept per type and per
 * identity, and UpdateMapEntity refreshes entities already shown. updateCoord places the tile at
 * its unwrapped grid coordinate and keeps a wrapped coordinate plus an offset that shifts entity
 * positions onto this copy of the tile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Syvelio;
using Syvelio.Util;
using Syvelio.World.Island;
using World;

/// <summary>
/// Free-list of hidden entities, grouped by the identity value from EntityData.getIdentity so that
/// an entity is only handed back for data with the same identity.
/// </summary>
public class WorldMapEntityPool
{
    /// <summary>
    /// One stack per identity, so the most recently returned entity is reused first.
    /// </summary>
    Dictionary<uint, Stack<WorldMapEntity>> data = new Dictionary<uint, Stack<WorldMapEntity>>();

    public WorldMapEntityPool()
    {}
    
    /// <summary>
    /// Returns null when the identity has never been added or its stack has been emptied; a
    /// returned entity is removed from the pool.
    /// </summary>
    public WorldMapEntity Get(uint identity)
    {
        WorldMapEntity entity = null;
        
        if (data.ContainsKey(identity) && data[identity].Count > 0)
        {
            entity = data[identity].Pop();
        }
        
        return entity;
    }
    
    /// <summary>
    /// Creates the stack on the first add for an identity. The same entity can be pushed twice,
    /// because nothing checks for it.
    /// </summary>
    public void Add(uint identity, WorldMapEntity entity)
    {
        if (!data.ContainsKey(identity))
        {
            Stack<WorldMapEntity> _stack = new Stack<WorldMapEntity>();
            _stack.Push(entity);
            data[identity] = _stack;
        }
        else
        {
            data[identity].Push(entity);
        }
    }

    public void Clear()
    {
        data.Clear();
    }
}

public class WorldLandItem : MonoBehaviour
{
	protected GameObject mGo;
	protected Transform mTrans;
	/// <summary>
	/// Caches the GameObject on first access, so later reads skip the engine property lookup.
	/// </summary>
	public GameObject cachedGameObject
	{
		get
		{
			if (mGo == null)
			{
				mGo = gameObject;
			}
			return mGo;
		}
	}

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null)
			{
				mTrans = transform;
			}
			return mTrans;
		}
	}

    /// <summary>
    /// Child named EntityRoot made in init. Loaded entities take their layer from it but are
    /// parented to the scene root.
    /// </summary>
    Transform _entityRootTrans;

    /// <summary>
    /// Pools keyed by (int)WorldEntityType. Each holds entities that DetachMapEntity has hidden.
    /// </summary>
    protected Dictionary<int, WorldMapEntityPool> entityPool = new Dictionary<int, WorldMapEntityPool>();
	/// <summary>
	/// Per type, the entity data queued by AttachMapEntity and waiting to be loaded, keyed by
	/// data.id.
	/// </summary>
	protected Dictionary<int, Dictionary<uint, EntityData>> loadEntityDataDic = new Dictionary<int, Dictionary<uint, EntityData>>();
	/// <summary>
	/// Per type, the entities currently shown on this tile, keyed by data.id. An id is never in
	/// both this and the load queue after a load.
	/// </summary>
	protected Dictionary<int, Dictionary<uint, WorldMapEntity>> entityDic = new Dictionary<int, Dictionary<uint, WorldMapEntity>>();
	
	/// <summary>
	/// Unwrapped grid coordinate where the tile is placed; it can lie outside the grid when the map
	/// repeats.
	/// </summary>
	public CPoint truthCoord = new CPoint();
	
	/// <summary>
	/// Coordinate wrapped into the grid by updateCoord, also used as the object name and label.
	/// </summary>
	private CPoint _coord = new CPoint(-100, -100);
    public CPoint Coord
    {
        get { return _coord; }
    }
	
	/// <summary>
	/// Size of the prefab mesh in local units; init scales the tile by areaSize divided by this.
	/// For example, an areaSize of 100 gives a scale of 2 on x and z.
	/// </summary>
	public Vector2 landSize = new Vector2(50,50);

	private Vector3 _cycleTranslate = Vector3.zero;

    WorldSceneManager manager;

    WorldSceneModel model;

	/// <summary>
	/// Instantiates the prefab through CommonUtil.AddChild and reuses its WorldLandItem if it has
	/// one. init must run before any other call, because the later code reads model, manager and
	/// _entityRootTrans.
	/// </summary>
	public static WorldLandItem create(WorldSceneManager mgr, GameObject prefab)
	{
		GameObject go = CommonUtil.AddChild(prefab);
		WorldLandItem land =  go.GetComponent<WorldLandItem>();
		if (null == land)
		{
			land = go.AddComponent<WorldLandItem>();
		}
        land.init(mgr);

        return land;
	}

    TextMesh _numText;
	/// <summary>
	/// Expects the prefab to contain a child named Num that carries a TextMesh, which shows the
	/// wrapped coordinate.
	/// </summary>
	public void init(WorldSceneManager mgr)
	{
		manager = mgr;
		model = manager.sceneModel;
		
		cachedTransform.localScale = new Vector3 (model.areaSize/landSize.x, 1, model.areaSize/landSize.y);
        
        _numText = CommonUtil.myFindChild(cachedTransform, "Num", true).GetComponent<TextMesh>();
        
        GameObject entityRootGo = new GameObject();
        entityRootGo.name = "EntityRoot";
        CommonUtil.resetToParent(entityRootGo, cachedGameObject);
        _entityRootTrans = entityRootGo.transform;
	}

	
	/// <summary>
	/// Loads done in the current loop in Update; it is reset before each entity type.
	/// </summary>
	private int counter;
	
	/// <summary>
	/// Per-frame cap for each looped type, which spreads instantiation over several frames.
	/// </summary>
	private const int MaxLoadCount = 5;
	
	/// <summary>
	/// True when any entity loaded this frame.
	/// </summary>
	private bool isloading;
	
	/// <summary>
	/// Home, Resource and Monster each load up to MaxLoadCount entries, then Home gets another
	/// pass. For the remaining types, the else-if chain loads at most one entity in total, from the
	/// first type in order that has a pending entry. When nothing loaded this frame, the world view
	/// is told that loading has ended.
	/// </summary>
	void Update()
	{
        counter = 0;
        isloading = false;
        while (counter < MaxLoadCount && LoadMapEntity(WorldEntityType.Home))
        {
            isloading = true;
            counter++;
        }
        
        counter = 0;
        while (counter < MaxLoadCount && LoadMapEntity(WorldEntityType.Resource))
        {
            isloading = true;
            counter++;
        }
		
        counter = 0;
        while (counter < MaxLoadCount && LoadMapEntity(WorldEntityType.Monster))
        {
            isloading = true;
            counter++;
        }

        counter = 0;
        while (counter < MaxLoadCount && LoadMapEntity(WorldEntityType.Home))
        {
            isloading = true;
            counter++;
        }
		
		// 岛
		if(LoadMapEntity(WorldEntityType.IsLand)){
			isloading = true;
		}
		// 联盟要塞
		else if(LoadMapEntity(WorldEntityType.eAllianceFortress))
		{
			isloading = true;
		}
		else if(LoadMapEntity(WorldEntityType.eUndergroundPalace))
		{
			isloading = true;
		}
        else if (LoadMapEntity(WorldEntityType.MonsterBoss))
        {
            isloading = true;
        }
        // 联盟孤岛要塞
        else if (LoadMapEntity(WorldEntityType.IslandFort))
        {
            isloading = true;
        }
        // 超级矿坑
        else if (LoadMapEntity(WorldEntityType.SuperPit))
        {
            isloading = true;
        }
        
        if (!isloading && UIWorldViewComp.Instance != null)
        {
            UIWorldViewComp.Instance.SetLoadingState(false);
        }
	}
	
	/// <summary>
	/// Wraps a coordinate into [0, size) when origin is at least -size. For example, origin -1 with
	/// size 10 gives 9 and origin 12 gives 2. Origin -15 gives -5, because C# % keeps the sign of
	/// the dividend.
	/// </summary>
	public static int getCycleCoord(int origin, int size)
	{
		return (origin + size) % size;
	}

	public static float getCycleCoord(float origin, float size)
	{
		return (origin + size)%size;
	}

    public static CPoint getCycleCoord(CPoint origin, CPoint size)
    {
        return new CPoint(getCycleCoord(origin.x, size.x), getCycleCoord(origin.y, size.y));
    }
	
	/// <summary>
	/// When the wrapped and unwrapped coordinates are equal, the tile sits in the base grid and no
	/// shift is needed. Otherwise the offset is this tile's world position minus the world position
	/// of the wrapped coordinate's centre, measured at the same local height, so adding it moves a
	/// base-grid position onto this copy.
	/// </summary>
	private void setCycleTranslate()
	{
		if(_coord == truthCoord)
		{
			_cycleTranslate = Vector3.zero;
			return;
		}
		
        // Converts the wrapped coordinate to a local centre; TransformPoint then moves it into
        // world space through the tile's parent.
        Vector2 v = model.getLandCoordCenterPos(_coord);
		Vector3 targetPos = new Vector3(v.x, cachedTransform.localPosition.y, v.y);
		targetPos = cachedTransform.parent.TransformPoint(targetPos);
		_cycleTranslate = cachedTransform.position - targetPos;
	}

    private Vector3 translatePos(Vector3 pos)
    {
        pos += _cycleTranslate;

        return pos;
    }
	
	/// <summary>
	/// The tile is placed at the unwrapped coordinate, while its name and label use the wrapped
	/// one. For example, truthCoord (-1, 3) on a 10x10 grid is named 9-3.
	/// </summary>
	public void updateCoord(CPoint coord){
		truthCoord = coord;
		
		CPoint coordSize = model.getLandGridSize();
		
		CPoint preCoord = _coord;
		this._coord.@set(getCycleCoord(coord.x, coordSize.x), getCycleCoord(coord.y, coordSize.y));
		
		Vector3 preLandPos = cachedTransform.position;
        updatePosition();

        // The name and label are assigned only when they change, so an unmoved tile does not
        // rebuild its label.
        string coordStr = string.Format("{0}-{1}", _coord.x, _coord.y);
        if (coordStr != cachedGameObject.name)
        {
            cachedGameObject.name = coordStr;
            _numText.text = coordStr;
        }
	}
	
	/// <summary>
	/// Keeps the current local y and moves only x and z. setCycleTranslate must run after this,
	/// because it reads the updated world position.
	/// </summary>
	private void updatePosition()
	{
        Vector2 v = model.getLandCoordCenterPos(truthCoord);
        Vector3 targetPos = cachedTransform.localPosition;
        targetPos.x = v.x;
        targetPos.z = v.y;

        cachedTransform.localPosition = targetPos;
        setCycleTranslate();
	}
	
    /// <summary>
    /// Creates the per-type queue and shown-entity dictionaries on first use, so both ref outputs
    /// always come back non-null.
    /// </summary>
    private void GetEntityData(WorldEntityType type, ref Dictionary<uint, EntityData> loadDic, ref Dictionary<uint, WorldMapEntity> objDic)
    {
        int intType = (int)type;
        if(!loadEntityDataDic.ContainsKey(intType))
        {
            loadEntityDataDic[intType] = new Dictionary<uint, EntityData>();
        }
        loadDic = loadEntityDataDic[intType];

        if(!entityDic.ContainsKey(intType))
        {
            entityDic[intType] = new Dictionary<uint, WorldMapEntity>();
        }
        objDic = entityDic[intType];
    }

    /// <summary>
    /// Looks up or creates the pool for the data's type and pops an entity that matches the data's
    /// identity. It returns null when there is none.
    /// </summary>
    private WorldMapEntity GetPooledEntity(EntityData data)
    {
        WorldMapEntity entity = null;
        uint identity = data.getIdentity();
        WorldMapEntityPool pool = null;
        int _type = (int)data.type;
        if (!entityPool.ContainsKey(_type))
        {
            entityPool[_type] = new WorldMapEntityPool();
        }
        pool = entityPool[_type];
        entity = pool.Get(identity);

        return entity;
    }
    // 加载场景实体
    private bool LoadMapEntity(WorldEntityType type)
    {
        Dictionary<uint, WorldMapEntity> objList = null;
        Dictionary<uint, EntityData> loadList = null;
        GetEntityData(type, ref loadList, ref objList);
        if(loadList.Count < 1)
        {
            return false;
        }

        EntityData data = GetVisibleEntity(loadList);
        if(data == null)
        {
            return false;
        }

        uint id = data.id;
        if(objList.ContainsKey(id))
        {
            Syvelio.Util.Logger.LogError("WorldLandItem id already exist. id = " + id);
            loadList.Remove(id);
            return true;
        }

        // 调整基于位置的世界坐标到基于角色的世界坐标，以减少精度失衡
        data.truthPos = translatePos(data.pos);

        WorldMapEntity item = GetPooledEntity(data);
        // 如果没有池中的物体，则重新创建
        if (null == item)
        {
            item = CreateMapEntity(data);
        }
        // 有就直接使用池中的物体
        else
        {
            item.updateInfo(data);
        }

        item.landItem = this;
        
        Transform tmpT = item.cachedTransform;
        // Clears local height, rotation and scale. SetParent with worldPositionStays false then
        // keeps these local values relative to the scene root.
        tmpT.localPosition = new Vector3(tmpT.localPosition.x, 0f, tmpT.localPosition.z);
        tmpT.localRotation = Quaternion.identity;
        tmpT.localScale = Vector3.one;
        tmpT.SetParent(WorldSceneManager.instance.SceneRootGo.transform, false);
        
        item.cachedGameObject.layer = _entityRootTrans.gameObject.layer;

        // Starts the entity transparent so that it fades in.
        item.StartFadeIn();

        // Add throws on an existing id, but the duplicate check above has already returned for
        // that case.
        objList.Add(id, item);
        loadList.Remove(id);
        
        return true;
    }

    WorldMapEntityPool GetWorldMapEntityPool(WorldEntityType entityType)
    {
        WorldMapEntityPool _pool = null;
        int _type = (int)entityType;
        if (!entityPool.ContainsKey(_type))
        {
            entityPool[_type] = new WorldMapEntityPool();
        }
        _pool = entityPool[_type];
        return _pool;
    }

    public WorldMapEntity GetMapEntity(WorldEntityType entityType, uint id)
    {
        int type = (int)entityType;
        if(!entityDic.ContainsKey(type))
        {
            return null;
        }

        Dictionary<uint, WorldMapEntity> objDic = entityDic[type];
        if(objDic.ContainsKey(id))
        {
            return objDic[id];
        }
        return null;
    }

    // 创建实体
    WorldMapEntity CreateMapEntity(EntityData data)
    {
        GameObject item = new GameObject();
        WorldMapEntity entity = null;
        switch (data.type)
        {
        case WorldEntityType.Resource:
            entity = item.AddComponent<WorldMapResource>();
            break;

        case WorldEntityType.Home:
            entity = item.AddComponent<WorldMapHome>();
            break;

        case WorldEntityType.Monster:
            entity = item.AddComponent<WorldMapMonster>();
            break;

		case WorldEntityType.eAllianceFortress:
			entity = item.AddComponent<WorldMapAllianceBuild>();
			break;

		case WorldEntityType.eUndergroundPalace:
			entity = item.AddComponent<WorldMapUndergroundPalace>();
			break;
		
		case WorldEntityType.IsLand:
			entity = item.AddComponent<WorldMapIsland>();
			break;

        case WorldEntityType.MonsterBoss:
            entity = item.AddComponent<WorldMapMonsterBoss>();
            break;

        case WorldEntityType.IslandFort:
            entity = item.AddComponent<WorldMapIslandFort>();
            break;

        case WorldEntityType.SuperPit:
            entity = item.AddComponent<WorldMapSuperPit>();
            break;

		default:
			break;
        }
        
        entity.initInfo(data);

        return entity;
    }
    
    /// <summary>
    /// Takes the first entry the dictionary enumerator yields and applies no filtering, so the load
    /// order follows dictionary order.
    /// </summary>
    protected EntityData GetVisibleEntity(Dictionary<uint, EntityData> loadDic)
	{
		if(null == loadDic || loadDic.Count <=0)
		{
			return null;
		}
		
		Dictionary<uint, EntityData>.Enumerator e = loadDic.GetEnumerator();
		if(e.MoveNext())
		{
			return e.Current.Value;
		}
		
		return null;
	}

    // 显示场景实体用
    public void AttachMapEntity(EntityData data)
    {
        Dictionary<uint, WorldMapEntity> objList = null;
        Dictionary<uint, EntityData> loadList = null;
        GetEntityData(data.type, ref loadList, ref objList);

        if(objList == null || loadList == null)
        {
            return;
        }
        uint id = data.id;
        if (objList.ContainsKey(id))
        {
            WorldMapEntity entity = objList[id];
            entity.updateInfo(data);
            entity.StartFadeIn();
        }
        else
        {
            loadList[id] = data;
        }
    }
    
    // 销毁场景实体用
    public void DetachMapEntity(EntityData data)
    {
        WorldEntityType type = data.type;
        uint id = data.id;

        // 从加载列表中删除
        Dictionary<uint, EntityData> loadList = null;
        Dictionary<uint, WorldMapEntity> objList = null;
        GetEntityData(type, ref loadList, ref objList);

        if(loadList != null && loadList.ContainsKey(id))
        {
            loadList.Remove(id);
        }
        // 从场景中删除
        if (objList != null && objList.ContainsKey(id))
        {
            WorldMapEntity entity = objList[id];
            entity.setActive(false);

            WorldMapEntityPool mWorldMapEntityPool = GetWorldMapEntityPool(type);
            uint identity = entity.data.getIdentity();
            mWorldMapEntityPool.Add(identity, entity);

            entity.Clear();
            objList.Remove(id);
        }
    }

    /// <summary>
    /// Refreshes only shown entities. An entity still in the load queue keeps its queued data.
    /// </summary>
    public void UpdateMapEntity(EntityData data)
    {
        Dictionary<uint, WorldMapEntity> objList = null;
        Dictionary<uint, EntityData> loadList = null;
        GetEntityData(data.type, ref loadList, ref objList);
        
        if (objList == null || loadList == null)
        {
            return;
        }
        uint id = data.id;
        if (objList.ContainsKey(id))
        {
            WorldMapEntity entity = objList[id];
            
            entity.updateInfo(data);
        }
    }
}
