/*
 * Monster entity. Its cell size and offset depend on whether the data names a resource-island
 * model. Once its resources are loaded, it shows, swaps or hides that island under model_Root from
 * a resource pool, and it fades the island in along with the main model.
 */
using UnityEngine;
using Syvelio;
using World;
using LuaInterface;
using SDK.Lib;
using Syvelio.World.EntityEffect;

public class WorldMapMonster : WorldMapEntity
{
	bool isInited;

    Transform resIsland;

    FadeInEntity islandFadeInEntity;

	public WorldMapMonster()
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
		if(objs != null && objs.Length>0)
		{
			luaObject = objs[0] as LuaTable;
		}
	}
	
	public override void initCellInfo()
	{
		CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.Monster);

        // Assumes the data is WorldMonsterData. The offset comes from the data when an island path
        // is set, and otherwise it is half the unit offset.
        WorldMonsterData info = data as WorldMonsterData;
        if (string.IsNullOrEmpty(info.resIslandPath))
        {
            CellInfo.SetSizeAndOffset(1.5f, World.WorldCellInfo.UnitOffset * 0.5f);
        }
        else
        {
            CellInfo.SetSizeAndOffset(1.5f, new Vector3(info.resOffsetX, 0f, info.resOffsetY));
        }
	}

    public override void onAllResLoaded()
    {
        base.onAllResLoaded();

        UpdateResIsland();
    }

    public override void Clear()
    {
        base.Clear();

        isInited = false;
    }

    private void UpdateResIsland()
    {
        if (resIsland == null)
        {
            // Looks for an island already attached under the model, such as one left on a pooled
            // instance.
            resIsland = mEntityGo.transform.FindChild("resIsland");
        }
        WorldMonsterData info = data as WorldMonsterData;
        if (string.IsNullOrEmpty(info.resIslandPath))
        {
            if (resIsland != null)
            {
                resIsland.gameObject.SetActive(false);
            }
            return;
        }
        else // not empty
        {
            // Fetches a pooled island when none is attached. An attached island is replaced only
            // when its pool name differs from the requested path.
            if (resIsland == null)
            {
                resIsland = ResourcePoolManager.Instance.GetObjectFromPool(info.resIslandPath).transform;
                resIsland.name = "resIsland";
                resIsland.localPosition = Vector3.zero;

                islandFadeInEntity = resIsland.GetComponent<FadeInEntity>();
                if (islandFadeInEntity != null)
                {
                    islandFadeInEntity.SetAlpha(0f);
                }

                resIsland.SetParent(mEntityGo.transform, false);
            }
            else // resIsland != null
            {
                PoolObject poolObj = resIsland.GetComponent<PoolObject>();
                if (poolObj.poolName != info.resIslandPath)
                {
                    ResourcePoolManager.Instance.ReturnObjectToPool(resIsland.gameObject);
                    resIsland = ResourcePoolManager.Instance.GetObjectFromPool(info.resIslandPath).transform;
                    resIsland.name = "resIsland";
                    resIsland.localPosition = Vector3.zero;

                    islandFadeInEntity = resIsland.GetComponent<FadeInEntity>();
                    if (islandFadeInEntity != null)
                    {
                        islandFadeInEntity.SetAlpha(0f);
                    }
                    resIsland.SetParent(mEntityGo.transform, false);
                }
            }
            resIsland.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fades in both the main model and the resource island, when each has a fade component.
    /// </summary>
    public override void StartFadeIn()
    {
        if (fadeInEntity != null)
        {
            fadeInEntity.Reset(true);
            fadeInEntity.SetAlpha(0);
        }
        if (islandFadeInEntity != null)
        {
            islandFadeInEntity.Reset(true);
            islandFadeInEntity.SetAlpha(0);
        }
    }
}
