/*
 * Monster boss entity. It has a MonsterBoss cell type and a Lua object that is created through
 * WorldEntityManager.CreateEntity. Init(x, z) builds its own cell record, lets that record adjust
 * the position, and moves the object to the resulting world position.
 */
using UnityEngine;
using Syvelio;
using World;
using LuaInterface;
using SDK.Lib;

public class WorldMapMonsterBoss : WorldMapEntity
{
    Vector3 worldPos;
	public WorldMapMonsterBoss()
	{
		
	}
	
	public override void init()
	{
		base.init();
	}

    /// <summary>
    /// Replaces CellInfo and sets the world position directly instead of the local position. Any
    /// later setPosition call then overrides it through the base class.
    /// </summary>
    public void Init(float x, float z)
    {
        worldPos = new Vector3(x, 0, z);
        CellInfo = new World.WorldCellInfo();
        CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.MonsterBoss);
        CellInfo.SetPos(worldPos, true);
        CellInfo.EntityOwner = this;
        worldPos = CellInfo.WorldPos;
        gameObject.transform.position = CellInfo.WorldPos;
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
		CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.MonsterBoss);
	}

    public override void onAllResLoaded()
	{
		base.onAllResLoaded();
	}
}
