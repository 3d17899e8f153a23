/*
 * Publishes the WorldCellInfo.WorldCellType enum to Lua as a table of values. Register opens an
 * enum block, binds each member name to a getter that pushes that one value, adds an IntToEnum
 * converter and closes the block. Each getter ignores its arguments and returns one pushed value,
 * so Lua reads members such as WorldCellType.Castle as properties rather than calling them.
 * IntToEnum covers the reverse direction, turning a stored or received integer back into the same
 * boxed enum object the getters produce. Register must run before Lua code indexes the enum.
 */
using System;
using LuaInterface;

public class World_WorldCellInfo_WorldCellTypeWrap
{
	public static void Register(LuaState L)
	{
		// BeginEnum and EndEnum bracket the registration, so each RegVar in between becomes a
		// member of the enum's Lua table.
		L.BeginEnum(typeof(World.WorldCellInfo.WorldCellType));
		// Each member gets a getter and a null setter, so Lua can read the values but cannot
		// reassign them through this table.
		L.RegVar("None", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_None), null);
		L.RegVar("Empty", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_Empty), null);
		L.RegVar("Resource", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_Resource), null);
		L.RegVar("Castle", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_Castle), null);
		L.RegVar("Monster", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_Monster), null);
		L.RegVar("Army", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_Army), null);
		L.RegVar("Throne", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_Throne), null);
		L.RegVar("Obstacle", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_Obstacle), null);
		L.RegVar("BlackLand", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_BlackLand), null);
		// The e-prefixed names are registered exactly as the C# members are spelled, and Lua
		// scripts must use that spelling.
		L.RegVar("eUndergroundPalace", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_eUndergroundPalace), null);
		L.RegVar("eAllianceFortress", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_eAllianceFortress), null);
		L.RegVar("eRemains", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_eRemains), null);
		L.RegVar("MonsterBoss", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_MonsterBoss), null);
		L.RegVar("IslandFort", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_IslandFort), null);
		L.RegVar("SuperPit", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_SuperPit), null);
		L.RegVar("MovingArmy", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_MovingArmy), null);
		L.RegVar("UnionBuild", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_UnionBuild), null);
		L.RegVar("ProtectTower", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.get_ProtectTower), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(World_WorldCellInfo_WorldCellTypeWrap.IntToEnum));
		L.EndEnum();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_None(IntPtr L)
	{
		// Pushing the enum itself rather than its integer gives Lua an object that
		// SetWorldCellType can later type-check against WorldCellType.
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.None);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Empty(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.Empty);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Resource(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.Resource);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Castle(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.Castle);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Monster(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.Monster);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Army(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.Army);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Throne(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.Throne);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Obstacle(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.Obstacle);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BlackLand(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.BlackLand);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_eUndergroundPalace(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.eUndergroundPalace);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_eAllianceFortress(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.eAllianceFortress);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_eRemains(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.eRemains);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MonsterBoss(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.MonsterBoss);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IslandFort(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.IslandFort);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SuperPit(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.SuperPit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MovingArmy(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.MovingArmy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UnionBuild(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.UnionBuild);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ProtectTower(IntPtr L)
	{
		ToLua.Push(L, World.WorldCellInfo.WorldCellType.ProtectTower);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// No argument count or type is checked; lua_tonumber returns 0 for a value it cannot
		// convert, and the int cast truncates fractions, so 3.9 becomes 3 and a string like "abc"
		// becomes 0.
		int intValue = (int)LuaDLL.lua_tonumber(L, 1);
		// A C# enum cast accepts any int, so a value with no named member still yields a
		// WorldCellType, just one without a name.
		World.WorldCellInfo.WorldCellType o = (World.WorldCellInfo.WorldCellType)intValue;
		// The result is pushed in the same boxed enum form the member getters use, so it can be
		// passed to SetWorldCellType like those values.
		ToLua.Push(L, o);
		return 1;
	}
}
