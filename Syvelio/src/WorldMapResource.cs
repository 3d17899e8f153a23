/*
 * Drives a resource entity's visuals on the world map. createLuaObj asks Lua to create the
 * matching entity object. initCellInfo sizes the Resource cell with an offset that depends on
 * whether the data names an island prefab. Two optional children, the collect effect and the
 * island, are taken from the resource pool on demand, swapped when the requested pool path changes
 * and hidden when not needed. The island is refreshed once all resources have loaded, and
 * StartFadeIn restarts both the entity fade and the island fade from zero alpha.
 */
using UnityEngine;
using Syvelio;
using LuaInterface;
using Syvelio.World.EntityEffect;


public class WorldMapResource : WorldMapEntity
{
    private Transform collectEffect;
    private Transform resIsland;
    private FadeInEntity islandFadeInEntity;

    public override void init()
    {
        base.init();
    }

    public override void createLuaObj()
    {
        int dataType = (int)this.data.type;
        uint id = this.data.id;
        object[] obj = LuaManager.getInstance().CallFunction(
            "WorldEntityManager.CreateEntity",
            new object[] { dataType, id, this }
            );

        // Only the first return value is kept; if it is not a LuaTable, luaObject becomes null.
        if (obj != null && obj.Length > 0)
        {
            this.luaObject = obj[0] as LuaTable;
        }
    }

    public override void initCellInfo()
    {
        this.CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.Resource);
        // data must be a WorldResourceData; otherwise resData is null and the next line throws.
        var resData = this.data as WorldResourceData;
        if(string.IsNullOrEmpty(resData.resIslandPath))
        {
            this.CellInfo.SetSizeAndOffset((float)1.5, World.WorldCellInfo.UnitOffset * 0.5f);
        }
        else
        {
            // The data's Y offset goes into the z axis, since positions here lie in the x/z plane
            // with y at 0.
            this.CellInfo.SetSizeAndOffset((float)1.5, new Vector3(resData.resOffsetX, 0, resData.resOffsetY));
        }
    }

    public void UpdateCollectEffect(bool active,string path)
    {
        if (collectEffect == null)
        {
            // Looks the effect up by name, so an effect already attached under mEntityGo is reused
            // while the field is still null.
            collectEffect = mEntityGo.transform.FindChild("collectEffect");
        }

        if (active == false)
        {
            if (collectEffect != null)
            {
                collectEffect.gameObject.SetActive(false);
            }
            return;
        }

        if (collectEffect == null)
        {
            collectEffect = ResourcePoolManager.Instance.GetObjectFromPool(path).transform;
            collectEffect.name = "collectEffect";
            collectEffect.localPosition = Vector3.zero;
            // Parenting with worldPositionStays false keeps the zero local position set above, so
            // the effect sits at the entity's origin.
            collectEffect.SetParent(mEntityGo.transform, false);
        }
        else
        {
            PoolObject poolObject = collectEffect.GetComponent<PoolObject>();
            // The found child must carry a PoolObject. A different pool name means a different
            // effect, so the old one goes back to the pool before the new one is fetched.
            if( poolObject.poolName != path)
            {
                ResourcePoolManager.Instance.ReturnObjectToPool(collectEffect.gameObject);
                collectEffect = ResourcePoolManager.Instance.GetObjectFromPool(path).transform;
                collectEffect.name = "collectEffect";
                collectEffect.localPosition = Vector3.zero;
                collectEffect.SetParent(mEntityGo.transform, false);
            }
        }

        collectEffect.gameObject.SetActive(true);
    }

    public override void onAllResLoaded()
    {
        base.onAllResLoaded();
        UpdateResIsland();
    }

    private void UpdateResIsland()
    {
        if (resIsland == null)
        {
            resIsland = mEntityGo.transform.FindChild("resIsland");
        }

        var resData = this.data as WorldResourceData;
        if (string.IsNullOrEmpty(resData.resIslandPath))
        {
            if (resIsland != null)
            {
                resIsland.gameObject.SetActive(false);
            }

            return;
        }

        if (resIsland == null)
        {
            resIsland = ResourcePoolManager.Instance.GetObjectFromPool(resData.resIslandPath).transform;
            resIsland.name = "resIsland";
            resIsland.localPosition = Vector3.zero;
            // A new island starts at zero alpha so it can fade in. islandFadeInEntity is refreshed
            // only here and in the swap branch, not when the island is found by name.
            islandFadeInEntity = resIsland.GetComponent<FadeInEntity>();
            if(islandFadeInEntity != null)
            {
                islandFadeInEntity.SetAlpha(0);
            }
            resIsland.SetParent(mEntityGo.transform, false);
        }
        else
        {
            PoolObject poolObject = resIsland.GetComponent<PoolObject>();
            if (poolObject.poolName != resData.resIslandPath)
            {
                ResourcePoolManager.Instance.ReturnObjectToPool(resIsland.gameObject);
                resIsland = ResourcePoolManager.Instance.GetObjectFromPool(resData.resIslandPath).transform;
                resIsland.name = "resIsland";
                resIsland.localPosition = Vector3.zero;
                islandFadeInEntity = resIsland.GetComponent<FadeInEntity>();
                if (islandFadeInEntity != null)
                {
                    islandFadeInEntity.SetAlpha(0);
                }
                resIsland.SetParent(mEntityGo.transform, false);
            }
        }

        resIsland.gameObject.SetActive(true);
    }

    public override void StartFadeIn()
    {
        if (fadeInEntity != null)
        {
            fadeInEntity.Reset(true);
            fadeInEntity.SetAlpha(0);
        }

        if(islandFadeInEntity != null)
        {
            islandFadeInEntity.Reset(true);
            islandFadeInEntity.SetAlpha(0);
        }
    }
}
