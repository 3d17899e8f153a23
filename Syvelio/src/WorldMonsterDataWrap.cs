/*
 * Exposes WorldMonsterData to Lua as a subclass of WorldHomeData. It provides a constructor taking
 * one table, update and getIdentity methods, and four read-write fields: resType, resIslandPath,
 * resOffsetX and resOffsetY. Register pairs each field name with a getter and a setter. Lua then
 * routes reads such as m.resType and writes such as m.resType = 2 through those callbacks. The
 * method callbacks validate arguments with CheckArgsCount and CheckObject. The field accessors
 * instead cast whatever ToObject returns and rely on the catch block to report a failure.
 */
using System;
using LuaInterface;

public class WorldMonsterDataWrap
{
	private static LuaCSFunction _m_update_s;
	private static LuaCSFunction _m_getIdentity_s;
	private static LuaCSFunction _CreateWorldMonsterData_s;
	private static LuaCSFunction _m_tostring_s;
	/// <summary>
	/// Getter and setter delegates for the fields are kept in static fields alongside the method
	/// delegates, so they stay reachable.
	/// </summary>
	private static LuaCSFunction get_resType_s;
	private static LuaCSFunction get_resIslandPath_s;
	private static LuaCSFunction get_resOffsetX_s;
	private static LuaCSFunction get_resOffsetY_s;
	
	
	private static LuaCSFunction set_resType_s;
	private static LuaCSFunction set_resIslandPath_s;
	private static LuaCSFunction set_resOffsetX_s;
	private static LuaCSFunction set_resOffsetY_s;
	
	/// <summary>
	/// Register
	/// </summary>
	/// <param name="L"></param>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WorldMonsterData), typeof(WorldHomeData));
		L.RegFunction("update", _m_update_s = new LuaCSFunction(update));
		L.RegFunction("getIdentity", _m_getIdentity_s = new LuaCSFunction(getIdentity));
		L.RegFunction("New", _CreateWorldMonsterData_s = new LuaCSFunction(_CreateWorldMonsterData));
		L.RegFunction("__tostring", _m_tostring_s = new LuaCSFunction(ToLua.op_ToString));
		// RegVar takes the getter first and the setter second; both receive the object at stack
		// index 1.
		L.RegVar("resType", get_resType_s = new LuaCSFunction(get_resType), set_resType_s = new LuaCSFunction(set_resType));
		L.RegVar("resIslandPath", get_resIslandPath_s = new LuaCSFunction(get_resIslandPath), set_resIslandPath_s = new LuaCSFunction(set_resIslandPath));
		L.RegVar("resOffsetX", get_resOffsetX_s = new LuaCSFunction(get_resOffsetX), set_resOffsetX_s = new LuaCSFunction(set_resOffsetX));
		L.RegVar("resOffsetY", get_resOffsetY_s = new LuaCSFunction(get_resOffsetY), set_resOffsetY_s = new LuaCSFunction(set_resOffsetY));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateWorldMonsterData(IntPtr L)
	{
		try
		{
			// Exactly one argument, which must be a table, constructs the object; any other count
			// ends in luaL_throw.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				LuaTable arg0 = ToLua.CheckLuaTable(L, 1);
				WorldMonsterData obj = new WorldMonsterData(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: WorldMonsterData.New");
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
			// Two arguments are required, the object and then the table that is handed to update.
			ToLua.CheckArgsCount(L, 2);
			WorldMonsterData obj = (WorldMonsterData)ToLua.CheckObject(L, 1, typeof(WorldMonsterData));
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
	static int getIdentity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMonsterData obj = (WorldMonsterData)ToLua.CheckObject(L, 1, typeof(WorldMonsterData));
			// getIdentity returns a uint, which is pushed as a Lua number without loss.
			uint o = obj.getIdentity();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resType(IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver from other failures.
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			// A nil receiver casts to null without error, and the field read below then throws. A
			// non-nil value of the wrong type makes this cast throw instead.
			WorldMonsterData obj = (WorldMonsterData)o;
			uint ret = obj.resType;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// When o is null, the generic NullReferenceException text is replaced with a Lua-style
			// "attempt to index resType on a nil value". Otherwise the exception's own message is
			// kept.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resType on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resIslandPath(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldMonsterData obj = (WorldMonsterData)o;
			string ret = obj.resIslandPath;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resIslandPath on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resOffsetX(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldMonsterData obj = (WorldMonsterData)o;
			float ret = obj.resOffsetX;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resOffsetX on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resOffsetY(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldMonsterData obj = (WorldMonsterData)o;
			float ret = obj.resOffsetY;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resOffsetY on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_resType(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldMonsterData obj = (WorldMonsterData)o;
			// The Lua number is a double. Casting it to uint truncates any fraction, so 3.7 is
			// stored as 3.
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			obj.resType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resType on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_resIslandPath(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldMonsterData obj = (WorldMonsterData)o;
			// CheckString rejects an argument at index 2 that is not a string before the field is
			// assigned.
			string arg0 = ToLua.CheckString(L, 2);
			obj.resIslandPath = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resIslandPath on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_resOffsetX(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldMonsterData obj = (WorldMonsterData)o;
			// Narrowing from double to float can lose precision. For example, 0.1 is stored as the
			// nearest float, 0.100000001490116….
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.resOffsetX = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resOffsetX on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_resOffsetY(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldMonsterData obj = (WorldMonsterData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.resOffsetY = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resOffsetY on a nil value" : e.Message);
		}
	}
}
