/*
 * Exposes WorldMapIslandFort to Lua through ToLua. Register binds four instance methods plus the
 * __eq and __tostring metamethods. Each bound function follows the same pattern: check the
 * argument count, unwrap the fort from stack slot 1, forward the call, and return how many values
 * it pushed for Lua. A C# exception is caught and turned into a Lua error by toluaL_exception
 * rather than escaping into native code. Register must run before Lua code calls any of these
 * names.
 */
using System;
using LuaInterface;

public class Syvelio_World_Island_WorldMapIslandFortWrap
{
	public Syvelio_World_Island_WorldMapIslandFortWrap()
	{
	}

	public static void Register(LuaState L)
	{
		// Passing WorldMapEntity as the base type links this class to its parent's binding, so Lua
		// can also find members registered there.
		L.BeginClass(typeof(Syvelio.World.Island.WorldMapIslandFort), typeof(WorldMapEntity), null);
		L.RegFunction("createLuaObj", new LuaCSFunction(Syvelio_World_Island_WorldMapIslandFortWrap.createLuaObj));
		L.RegFunction("initCellInfo", new LuaCSFunction(Syvelio_World_Island_WorldMapIslandFortWrap.initCellInfo));
		L.RegFunction("onAllResLoaded", new LuaCSFunction(Syvelio_World_Island_WorldMapIslandFortWrap.onAllResLoaded));
		L.RegFunction("select", new LuaCSFunction(Syvelio_World_Island_WorldMapIslandFortWrap.select));
		// Mapping __eq makes Lua's == on two wrapped objects call op_Equality below, instead of
		// comparing userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(Syvelio_World_Island_WorldMapIslandFortWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// This attribute marks the static method as callable from native code, which ahead-of-time
	/// builds need for functions handed to Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int createLuaObj(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument, the fort itself, is allowed, so a call like
			// fort:createLuaObj(x) raises an error before createLuaObj runs.
			ToLua.CheckArgsCount(L, 1);
			Syvelio.World.Island.WorldMapIslandFort worldMapIslandFort = (Syvelio.World.Island.WorldMapIslandFort)ToLua.CheckObject(L, 1, typeof(Syvelio.World.Island.WorldMapIslandFort));
			worldMapIslandFort.createLuaObj();
			// Returning 0 tells Lua this function pushed no results.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int initCellInfo(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Syvelio.World.Island.WorldMapIslandFort worldMapIslandFort = (Syvelio.World.Island.WorldMapIslandFort)ToLua.CheckObject(L, 1, typeof(Syvelio.World.Island.WorldMapIslandFort));
			worldMapIslandFort.initCellInfo();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int onAllResLoaded(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Syvelio.World.Island.WorldMapIslandFort worldMapIslandFort = (Syvelio.World.Island.WorldMapIslandFort)ToLua.CheckObject(L, 1, typeof(Syvelio.World.Island.WorldMapIslandFort));
			worldMapIslandFort.onAllResLoaded();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int select(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Syvelio.World.Island.WorldMapIslandFort worldMapIslandFort = (Syvelio.World.Island.WorldMapIslandFort)ToLua.CheckObject(L, 1, typeof(Syvelio.World.Island.WorldMapIslandFort));
			// Slot 2 must be a Lua boolean; the flag is passed straight to select.
			bool flag = LuaDLL.luaL_checkboolean(L, 2);
			worldMapIslandFort.select(flag);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does not check the type, so an argument that is not a UnityEngine.Object
			// makes the cast throw, and the catch reports it as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// UnityEngine.Object's == overload treats a destroyed object as equal to null, so a
			// destroyed fort compares equal to nil here.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so one result is reported.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
