/*
 * Island entity that has no Lua object and occupies an obstacle cell. It marks itself initialised
 * once its model root has a child, and Clear resets that flag.
 */
using UnityEngine;
using Syvelio;
using World;
using LuaInterface;
using SDK.Lib;

public class WorldMapIsland : WorldMapEntity
{
	bool isInited;

	public WorldMapIsland()
		
	{
		
	}
	
	public override void createLuaObj()
	{
		luaObject = null;
	}
	
	public override void initCellInfo()
	{
		CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.Obstacle);
	}
	
	public override void onAllResLoaded()
	{
		// Returns without marking itself initialised while the model root is still empty.
		if(!isInited)
		{
            if (mEntityGo.transform.childCount <= 0)
            {
                return;
            }
			Transform modelRoot = mEntityGo.transform.GetChild (0);

			isInited = true;
		}
	}

    public override void Clear()
    {
        isInited = false;
    }
}
