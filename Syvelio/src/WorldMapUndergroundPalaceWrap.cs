/*
 * Exposes WorldMapUndergroundPalace to Lua as a class deriving from WorldMapEntity, with two
 * argument-free methods, an equality metamethod and string conversion. Register must run on a
 * LuaState before scripts use these names; each callback reads the Lua stack, calls the C# object
 * and turns exceptions into Lua errors.
 */
using System;
using LuaInterface;

public class WorldMapUndergroundPalaceWrap
{
	private static LuaCSFunction _m_createLuaObj_s;
	private static LuaCSFunction _m_initCellInfo_s;
	private static LuaCSFunction _m_op_Equality_s;
	private static LuaCSFunction _m_tostring_s;
	
	/// <summary>
	/// Register
	/// </summary>
	/// <param name="L"></param>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WorldMapUndergroundPalace), typeof(WorldMapEntity));
		// Each delegate is also kept in a static field, so it stays reachable for as long as the
		// type is loaded.
		L.RegFunction("createLuaObj", _m_createLuaObj_s = new LuaCSFunction(createLuaObj));
		L.RegFunction("initCellInfo", _m_initCellInfo_s = new LuaCSFunction(initCellInfo));
		L.RegFunction("__eq", _m_op_Equality_s = new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", _m_tostring_s = new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createLuaObj(IntPtr L)
	{
		try
		{
			// With colon syntax, palace:createLuaObj(), the object itself is the only argument;
			// any other count raises a Lua error before the cast.
			ToLua.CheckArgsCount(L, 1);
			WorldMapUndergroundPalace obj = (WorldMapUndergroundPalace)ToLua.CheckObject(L, 1, typeof(WorldMapUndergroundPalace));
			obj.createLuaObj();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initCellInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapUndergroundPalace obj = (WorldMapUndergroundPalace)ToLua.CheckObject(L, 1, typeof(WorldMapUndergroundPalace));
			obj.initCellInfo();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to UnityEngine.Object, so the comparison uses that type's
			// overloaded ==. An operand of another type makes the cast throw, which becomes a Lua
			// error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
