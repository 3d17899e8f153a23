/*
 * Exposes WorldResourceData to Lua as a subclass of WorldHomeData. It provides a one-table
 * constructor, update and getIdentity methods, and five read-write fields: resType, ownerID,
 * resIslandPath, resOffsetX and resOffsetY. Register must run on a LuaState before scripts use
 * these names. After that, Lua method calls pass the object at stack index 1, and field reads and
 * writes go to the paired get_ and set_ callbacks. Every callback catches exceptions and reports
 * them through toluaL_exception. The field accessors also produce a nil-index message when the
 * receiver is nil.
 */
using System;
using LuaInterface;

public class WorldResourceDataWrap
{
	private static LuaCSFunction _m_update_s;
	/// <summary>
	/// Each delegate handed to the LuaState is also stored in a static field, keeping it reachable
	/// while the type is loaded.
	/// </summary>
	private static LuaCSFunction _m_getIdentity_s;
	private static LuaCSFunction _CreateWorldResourceData_s;
	private static LuaCSFunction _m_tostring_s;
	private static LuaCSFunction get_resType_s;
	private static LuaCSFunction get_ownerID_s;
	private static LuaCSFunction get_resIslandPath_s;
	private static LuaCSFunction get_resOffsetX_s;
	private static LuaCSFunction get_resOffsetY_s;
	
	
	private static LuaCSFunction set_resType_s;
	private static LuaCSFunction set_ownerID_s;
	private static LuaCSFunction set_resIslandPath_s;
	private static LuaCSFunction set_resOffsetX_s;
	private static LuaCSFunction set_resOffsetY_s;
	
	/// <summary>
	/// Register
	/// </summary>
	/// <param name="L"></param>
	public static void Register(LuaState L)
	{
		// BeginClass names WorldHomeData as the base, so Lua lookups fall back to that base
		// class's bindings for members not registered here.
		L.BeginClass(typeof(WorldResourceData), typeof(WorldHomeData));
		L.RegFunction("update", _m_update_s = new LuaCSFunction(update));
		L.RegFunction("getIdentity", _m_getIdentity_s = new LuaCSFunction(getIdentity));
		L.RegFunction("New", _CreateWorldResourceData_s = new LuaCSFunction(_CreateWorldResourceData));
		L.RegFunction("__tostring", _m_tostring_s = new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("resType", get_resType_s = new LuaCSFunction(get_resType), set_resType_s = new LuaCSFunction(set_resType));
		// ownerID is bound like resType: a uint that Lua sees as a number.
		L.RegVar("ownerID", get_ownerID_s = new LuaCSFunction(get_ownerID), set_ownerID_s = new LuaCSFunction(set_ownerID));
		L.RegVar("resIslandPath", get_resIslandPath_s = new LuaCSFunction(get_resIslandPath), set_resIslandPath_s = new LuaCSFunction(set_resIslandPath));
		L.RegVar("resOffsetX", get_resOffsetX_s = new LuaCSFunction(get_resOffsetX), set_resOffsetX_s = new LuaCSFunction(set_resOffsetX));
		L.RegVar("resOffsetY", get_resOffsetY_s = new LuaCSFunction(get_resOffsetY), set_resOffsetY_s = new LuaCSFunction(set_resOffsetY));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateWorldResourceData(IntPtr L)
	{
		try
		{
			// Counts the arguments on the stack. Only a single table argument builds an object;
			// for example, WorldResourceData.New(a, b) reaches the "invalid arguments" error
			// below.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				LuaTable arg0 = ToLua.CheckLuaTable(L, 1);
				WorldResourceData obj = new WorldResourceData(arg0);
				// The constructed object is pushed as userdata and returned as the one result.
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: WorldResourceData.New");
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
			// Called as res:update(t), so the object and the table are the two required arguments;
			// any other count raises a Lua error.
			ToLua.CheckArgsCount(L, 2);
			WorldResourceData obj = (WorldResourceData)ToLua.CheckObject(L, 1, typeof(WorldResourceData));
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
			WorldResourceData obj = (WorldResourceData)ToLua.CheckObject(L, 1, typeof(WorldResourceData));
			// The identity is a uint and is pushed as a Lua number with no rounding.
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
		object o = null;
		
		try
		{
			// The receiver is fetched without a type check. A nil receiver becomes null and fails
			// on the field read, while a wrong type fails at the cast.
			o = ToLua.ToObject(L, 1);
			WorldResourceData obj = (WorldResourceData)o;
			uint ret = obj.resType;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// If the receiver was nil, the message reads like a native Lua indexing error.
			// Otherwise the exception's own message is passed on.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resType on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ownerID(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldResourceData obj = (WorldResourceData)o;
			// ownerID is read from the object and pushed as a double; every uint converts exactly.
			uint ret = obj.ownerID;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ownerID on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resIslandPath(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldResourceData obj = (WorldResourceData)o;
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
			WorldResourceData obj = (WorldResourceData)o;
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
			WorldResourceData obj = (WorldResourceData)o;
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
			WorldResourceData obj = (WorldResourceData)o;
			// luaL_checknumber raises a Lua error if argument 2 is not a number. The cast to uint
			// drops any fraction, so 12.9 becomes 12.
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
	static int set_ownerID(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldResourceData obj = (WorldResourceData)o;
			// The same number-to-uint conversion applies to ownerID. For example, a Lua value of
			// 7.5 is stored as 7.
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			obj.ownerID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ownerID on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_resIslandPath(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WorldResourceData obj = (WorldResourceData)o;
			// CheckString requires argument 2 to be a string before resIslandPath is replaced.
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
			WorldResourceData obj = (WorldResourceData)o;
			// The double from Lua is narrowed to float and may be rounded. For example, 0.3 is
			// stored as the nearest float.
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
			WorldResourceData obj = (WorldResourceData)o;
			// resOffsetY follows the same rule as resOffsetX: a checked number, narrowed to float,
			// then assigned.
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
