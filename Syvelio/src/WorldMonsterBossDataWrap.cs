/*
 * Exposes WorldMonsterBossData to Lua as a subclass of WorldHomeData, with a table-based
 * constructor and methods to refresh from a table, set position and read an identity. Register
 * binds each Lua name to a static callback. Each callback checks the argument count and types on
 * the Lua stack before touching the object, and turns a thrown exception into a Lua error.
 */
using System;
using LuaInterface;

public class WorldMonsterBossDataWrap
{
	private static LuaCSFunction _m_update_s;
	private static LuaCSFunction _m_setPos_s;
	private static LuaCSFunction _m_getIdentity_s;
	private static LuaCSFunction _CreateWorldMonsterBossData_s;
	private static LuaCSFunction _m_tostring_s;
	
	/// <summary>
	/// Register
	/// </summary>
	/// <param name="L"></param>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WorldMonsterBossData), typeof(WorldHomeData));
		L.RegFunction("update", _m_update_s = new LuaCSFunction(update));
		L.RegFunction("setPos", _m_setPos_s = new LuaCSFunction(setPos));
		L.RegFunction("getIdentity", _m_getIdentity_s = new LuaCSFunction(getIdentity));
		L.RegFunction("New", _CreateWorldMonsterBossData_s = new LuaCSFunction(_CreateWorldMonsterBossData));
		L.RegFunction("__tostring", _m_tostring_s = new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateWorldMonsterBossData(IntPtr L)
	{
		try
		{
			// lua_gettop returns the argument count. Only exactly one argument, which must be a
			// table, builds an object. For example, WorldMonsterBossData.New() or New(t, 5) falls
			// through to the "invalid arguments" error.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				LuaTable arg0 = ToLua.CheckLuaTable(L, 1);
				WorldMonsterBossData obj = new WorldMonsterBossData(arg0);
				// The new C# object is pushed as userdata and is the single return value.
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: WorldMonsterBossData.New");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int update(IntPtr L)
	{
		try
		{
			// Expects the object first and a table second, as in boss:update(t); a non-table
			// second argument is rejected by CheckLuaTable.
			ToLua.CheckArgsCount(L, 2);
			WorldMonsterBossData obj = (WorldMonsterBossData)ToLua.CheckObject(L, 1, typeof(WorldMonsterBossData));
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.update(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMonsterBossData obj = (WorldMonsterBossData)ToLua.CheckObject(L, 1, typeof(WorldMonsterBossData));
			obj.setPos();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getIdentity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMonsterBossData obj = (WorldMonsterBossData)ToLua.CheckObject(L, 1, typeof(WorldMonsterBossData));
			uint o = obj.getIdentity();
			// The uint is widened to a Lua number; every uint value, up to 4294967295, fits
			// exactly in a double.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
