/*
 * Handles a SuperPit map entity whose visual is a pooled prefab placed under the entity object.
 * Position updates go through the cell info and can be frozen with SetLateUpdateFlag; while the
 * flag is set, setPosition and UpdatePos both do nothing. The pooled object's FadeInMeshItem is
 * registered with the entity fade and unregistered before the object is swapped out.
 */
using UnityEngine;
using Syvelio;
using LuaInterface;
using Syvelio.World.EntityEffect;

public class WorldMapSuperPit : WorldMapEntity
{

    private bool lateUpdatePos = false;
    private Transform spPitObj;
    private FadeInItem fadeInItem;

    public override void init()
    {
        base.init();
    }

    public override void createLuaObj()
    {
        int dataType = (int)this.data.type;
        // The id is parsed from the data table's "id" entry rather than taken from data.id; a
        // non-numeric or negative value throws.
        uint id = uint.Parse(this.data.dataTable["id"].ToString());
        object[] obj = LuaManager.getInstance().CallFunction(
            "WorldEntityManager.CreateEntity",
            new object[] { dataType, id, this }
            );

        if (obj != null && obj.Length > 0)
        {
            this.luaObject = obj[0] as LuaTable;
        }
    }

    public override void initCellInfo()
    {
        this.CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.SuperPit);
    }

    public override void setPosition(Vector3 pos)
    {
        if(lateUpdatePos)
        {
            return;
        }

        CellInfo.SetPos(pos, true);
        // Uses the cell's DisplayPos as set by SetPos rather than pos directly.
        cachedTransform.localPosition = CellInfo.DisplayPos;
    }

    public GameObject SpPitObjRoot
    {
        get
        {
            if (spPitObj != null)
            {
                return spPitObj.gameObject;
            }
            return null;
        }
    }

    public void UpdateSpPitObj(string path)
    {
        if(spPitObj == null)
        {
            spPitObj = ResourcePoolManager.Instance.GetObjectFromPool(path).transform; 
            spPitObj.localPosition = Vector3.zero;
            spPitObj.SetParent(mEntityGo.transform, false);
            fadeInItem = spPitObj.GetComponentInChildren<FadeInMeshItem>();
            // fadeInEntity must already exist. The item found among the children is kept so it can
            // be removed on a later swap.
            fadeInEntity.AddItem(fadeInItem);
        }
        else
        {
            PoolObject poolObject = spPitObj.GetComponent<PoolObject>();
            if( poolObject.poolName!= path)
            {
                // Removed before the object returns to the pool, so the fade no longer drives a
                // mesh that the pool may hand out elsewhere.
                fadeInEntity.RemoveItem(fadeInItem);
                ResourcePoolManager.Instance.ReturnObjectToPool(spPitObj.gameObject);
                spPitObj = ResourcePoolManager.Instance.GetObjectFromPool(path).transform;
                spPitObj.localPosition = Vector3.zero;
                spPitObj.SetParent(mEntityGo.transform, false);
                fadeInItem = spPitObj.GetComponentInChildren<FadeInMeshItem>();
                fadeInEntity.AddItem(fadeInItem);
            }
        }
    }

    public void SetLateUpdateFlag(bool flag)
    {
        lateUpdatePos = flag;
    }

    public void UpdatePos()
    {
        this.setPosition(data.truthPos);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void AddFadeInMeshItem(GameObject obj)
    {
        if(obj == null)
        {
            return;
        }

        // Only a component on obj itself counts, not one on its children as in UpdateSpPitObj.
        FadeInMeshItem item = obj.GetComponent<FadeInMeshItem>();
        if(item == null)
        {
            return;
        }

        fadeInEntity.AddItem(item);
    }
}
