/*
 * Home entity on the world map. It uses the Castle cell type and creates its Lua object the same
 * way as the other Lua-backed entities. It can swap in a pooled home model under model_Root and
 * register that model's fade item with the shared fade component. A late-update flag lets callers
 * stop automatic positioning until they call UpdatePos.
 */
using UnityEngine;
using Syvelio;
using LuaInterface;
using World;
using Syvelio.Util;
using SDK.Lib;
using Syvelio.World.EntityEffect;

public class WorldMapHome : WorldMapEntity
{
	bool lateUpdatePos = false;
	Transform homeModel;

    FadeInItem fadeInItem;

	public WorldMapHome()
	{
		
	}
	
	public override void init()
	{
		base.init();
	}
	
	public override void createLuaObj()
	{
		int type = (int)data.type;
		uint ids = data.id;
		object[] objs = LuaManager.getInstance().CallFunction("WorldEntityManager.CreateEntity", type, ids, this);
		if(objs!=null && objs.Length>0)
		{
			luaObject = objs[0] as LuaTable;
		}
	}

    public override void initCellInfo()
    {
        CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.Castle);
    }
	
	/// <summary>
	/// While lateUpdatePos is set, no caller can move the entity, not even updateInfo or UpdatePos.
	/// </summary>
	public override void setPosition(UnityEngine.Vector3 pos)
	{
		if(lateUpdatePos)
		{
			return;
		}
		base.setPosition(pos);
	}

	public GameObject HomeModelRoot
	{
		get
		{
			if(homeModel != null)
			{
				return homeModel.gameObject;
			}

			return null;
		}
	}

	/// <summary>
	/// Relies on mEntityGo and fadeInEntity having been set by asyncLoadModel. The first call takes
	/// a model from the pool. Later calls do nothing for the same path. A different path returns
	/// the old model to the pool and removes its fade item before a new model is fetched.
	/// </summary>
	public void UpdateHomeModel(string path)
	{
		if(homeModel == null)
		{
            homeModel = ResourcePoolManager.Instance.GetObjectFromPool(path).transform;
            homeModel.localPosition = Vector3.zero;
            homeModel.SetParent(mEntityGo.transform, false);

            fadeInItem = homeModel.GetComponentInChildren<FadeInMeshItem>();
            fadeInEntity.AddItem(fadeInItem);
		}
		else
		{
			PoolObject poolObj = homeModel.GetComponent<PoolObject>();
			if(poolObj.poolName != path)
			{
                fadeInEntity.RemoveItem(fadeInItem);
                ResourcePoolManager.Instance.ReturnObjectToPool(homeModel.gameObject);
				homeModel = ResourcePoolManager.Instance.GetObjectFromPool(path).transform;
                homeModel.localPosition = Vector3.zero;
                homeModel.SetParent(mEntityGo.transform, false);

                fadeInItem = homeModel.GetComponentInChildren<FadeInMeshItem>();
                fadeInEntity.AddItem(fadeInItem);
			}
		}
	}

	public void SetLateUpdateFlag(bool flag)
	{
		this.lateUpdatePos = flag;
	}

	/// <summary>
	/// Goes through the override, so it has no effect while the late-update flag is set.
	/// </summary>
	public void UpdatePos()
	{
		this.setPosition(this.data.truthPos);
	}

	public override void Clear()
	{
		base.Clear();
	}

    /// <summary>
    /// Ignores a null object or one without a FadeInMeshItem.
    /// </summary>
    public void AddFadeInMeshItem(GameObject obj)
    {
        if (obj == null) 
        {
            return;
        }
        FadeInMeshItem item = obj.GetComponent<FadeInMeshItem>();
        if (item == null) 
        {
            return;
        }
        fadeInEntity.AddItem(item);
    }
	
}
