/*
 * Base component for entities on the world map. initInfo sets up a grid cell record and calls
 * updateInfo. updateInfo rebinds the data, the Lua object, the model and the position, which lets
 * pooled instances be reused with new data. The model comes from ResourcePoolManager by the data's
 * entity path. Once model_Root is found, onAllResLoaded tells the Lua object it is ready, and
 * Clear asks Lua to remove the entity when it is pooled.
 */
using UnityEngine;
using System;
using Syvelio;
using World;
using LuaInterface;
using SDK.Lib;
using Syvelio.World.EntityEffect;

public class WorldMapEntity:MonoBehaviour
{
	protected GameObject mGo;
	protected Transform mTrans;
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
	
	public LuaTable luaObject;
	
	private EntityData _data;
	
	public WorldLandItem landItem;

    public World.WorldCellInfo CellInfo { get; set; }
	
	protected uint _id;
	
	/// <summary>
	/// Disposes the Lua object if the entity still holds one when it is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		if(null != luaObject)
		{
			luaObject.Dispose();
			luaObject = null;
		}
	}
	
	public EntityData data{
		get{
			return _data;
		}
	}
	
	public uint id {
		get { return _id; }
	}
	
	private bool _select;
	
	public bool IsSelected {
		get{ return _select;}
	}
	
	public WorldMapEntity()
	{}

	/// <summary>
	/// Resetting mIsLoaded lets asyncLoadModel fetch a model again.
	/// </summary>
	public virtual void init()
	{
		mIsLoaded = false;
	}
	
	public virtual void dispose()
	{}
	
	/// <summary>
	/// Only first-time setup runs this. CellInfo must exist before updateInfo, because initCellInfo
	/// and setPosition use it.
	/// </summary>
	public virtual void initInfo(EntityData info)
	{
		m_entity = info;
		this._data = info;
		init();
        CellInfo = new World.WorldCellInfo();
        CellInfo.EntityOwner = this;
		updateInfo(info);
    }

    public virtual void initCellInfo()
    {
        CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.Castle);
    }

	public virtual void createLuaObj()
	{
		
	}
	
	public virtual void loalModel(){
		asyncLoadModel();
	}
	
	public virtual void setPosition(Vector3 pos)
	{
        // The cell computes the display position from the given one, and that display position
        // becomes the local position.
        CellInfo.SetPos(pos, true);
        cachedTransform.localPosition = CellInfo.DisplayPos;
	}
	
	/// <summary>
	/// Hides only on false; passing true does nothing in the base class.
	/// </summary>
	public virtual void setActive(bool active)
	{
		if(!active)
		{
			CommonUtil.HideGameObject(cachedTransform);
		}
	}
	
	public virtual void select(bool active)
	{
		// Returns early when the state is unchanged, so overrides that call this first can then
		// read IsSelected.
		if(this._select == active)
		{
			return;
		}
		
		this._select = active;
	}
	
	/// <summary>
	/// A reused entity whose model is already loaded goes straight to onAllResLoaded. Otherwise the
	/// model is loaded, and that may reach onAllResLoaded itself. The Lua Update call is wrapped so
	/// that a Lua error is logged instead of stopping the refresh.
	/// </summary>
	public virtual void updateInfo(EntityData info)
	{
		m_entity = info;
		this._data = info;
		this._id = info.id;
		
		cachedGameObject.name = this._id.ToString();

        initCellInfo();
		createLuaObj();

		if(isAllLoaded()){
			onAllResLoaded();
		}else{
			loalModel();
		}
		

		setPosition(info.truthPos);
		
		setActive(true);

        try
        {
            if (null != luaObject && null != _data.dataTable)
            {
                luaObject.CallFunc("Update", _data.dataTable);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
	}
	
	public GameObject mEntityGo;
	public GameObject mUIGo;
	public GameObject mBuildPosObj;
	
    public bool mIsLoaded = false;

	public EntityData m_entity;

    #region 进入视野渐入效果类
    public FadeInEntity fadeInEntity;
    public virtual void StartFadeIn()
    {
        if (fadeInEntity != null)
        {
            fadeInEntity.Reset(true);
            fadeInEntity.SetAlpha(0);
        }
    }
    #endregion

    /// <summary>
    /// Runs at most once until init resets mIsLoaded. When the pool returns nothing, mIsLoaded
    /// stays true and no model appears.
    /// </summary>
    public virtual void asyncLoadModel()
	{
		if(!mIsLoaded)
		{
			mIsLoaded = true;

			mBuildPosObj = ResourcePoolManager.Instance.GetObjectFromPool(m_entity.mEntityPath);
			
                                              if (mBuildPosObj != null)
                                              {
                                                  mBuildPosObj.name = m_entity.mEntityPath;
                                                  mBuildPosObj.transform.localPosition = new Vector3(0, 0, 0);

                                                  // 进入视野渐入效果类
                                                  fadeInEntity = mBuildPosObj.GetComponent<FadeInEntity>();
                                                  if (fadeInEntity != null)
                                                  {
                                                      fadeInEntity.SetAlpha(0);
                                                  }

                                                  CommonUtil.resetToParent(mBuildPosObj, cachedGameObject);

                                                  mEntityGo = UtilApi.TransFindChildByPObjAndPath(mBuildPosObj, "model_Root");

                                                  mUIGo = UtilApi.TransFindChildByPObjAndPath(mBuildPosObj, "ui/UI_Root");

                                                  mBuildPosObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                                                  checkResIsLoaded();
                                              }
		}
	}
	
	/// <summary>
	/// Readiness depends only on isAllLoaded, which subclasses can override.
	/// </summary>
	public void checkResIsLoaded()
	{
		if(isAllLoaded()){
			onAllResLoaded();
				
		}
	}
	
	public virtual bool isAllLoaded()
	{
		return mEntityGo != null;
	}
	
	public virtual void onAllResLoaded()
	{
		if(null == luaObject)
		{
			Debug.Log("onAllResLoaded luaObject is null");
			return;
		}
		luaObject.CallFunc("Ready");
	}
	
	/// <summary>
	/// Reads type and id from the current data, so data must be set. The reference to the Lua
	/// object is dropped without calling Dispose.
	/// </summary>
	public virtual void Clear()
	{		
		int type = (int)data.type;
		uint ids = data.id;
		LuaManager.getInstance().CallFunction("WorldEntityManager.RemoveEntity",type, ids);
		luaObject = null;
	}
}
