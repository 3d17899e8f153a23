/*
 * Alliance fortress entity on the world map. It creates its Lua counterpart through
 * WorldEntityManager.CreateEntity and marks its cell as an alliance fortress. Once its model is
 * loaded, it shows the islandNmuber label only while the entity is not selected.
 */
using UnityEngine;
using Syvelio;
using LuaInterface;
using World;
using Syvelio.Util;
using SDK.Lib;

public class WorldMapAllianceBuild : WorldMapEntity
{
    GameObject islandNumberObj;

    public override void createLuaObj()
    {
        int type = (int)data.type;
        uint ids = data.id;
        // Passes the type, the id and this component to Lua, and keeps the first return value as
        // the Lua object.
        object[] objs = LuaManager.getInstance().CallFunction("WorldEntityManager.CreateEntity", type, ids, this);
        if (objs != null && objs.Length > 0)
        {
            luaObject = objs[0] as LuaTable;
        }
    }

    public override void initCellInfo()
    {
        CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.eAllianceFortress);
    }

    public override void onAllResLoaded()
    {
        base.onAllResLoaded();
        islandNumberObj = mUIGo.transform.Find("UIS/BaseInfo/islandNmuber").gameObject;
    }

    public override void select(bool active)
    {
        // The base call updates IsSelected first; the null check covers calls that arrive before
        // the model and its UI have loaded.
        base.select(active);
        if (islandNumberObj)
        {
            if (IsSelected)
            {
                islandNumberObj.SetActive(false);
            }
            else
            {
                islandNumberObj.SetActive(true);
            }
        }
    }
}
