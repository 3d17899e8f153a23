/*
 * Exposes TORVITRO.Service.GeoQuery to Lua through a zero-argument constructor, the read-only Id,
 * and the methods Run, Pulse, Terminate, SimpleQuery and Query. Each method callback first checks
 * the exact argument count, with the instance counted as the first argument. It then checks each
 * argument's type, calls the C# method and pushes any result. Run has to come before SimpleQuery
 * or Query, because those two use the runner that Run stores.
 */
using System;
using LuaInterface;

public class GG_Service_GeoQueryWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(TORVITRO.Service.GeoQuery), typeof(object), null);
		L.RegFunction("Run", Run);
		L.RegFunction("Pulse", Pulse);
		L.RegFunction("Terminate", Terminate);
		L.RegFunction("SimpleQuery", SimpleQuery);
		L.RegFunction("Query", Query);
		L.RegFunction("New", _CreateGG_Service_GeoQuery);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Id", get_Id, null);
		L.EndClass();
	}

	/// <summary>
	/// Same contract as the other constructor callbacks: only New() with no arguments succeeds.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGG_Service_GeoQuery(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				TORVITRO.Service.GeoQuery obj = new TORVITRO.Service.GeoQuery();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GG.Service.GeoQuery.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Run(IntPtr L)
	{
		try
		{
			// The count includes the receiver, so the Lua call q:Run(runner) passes exactly two
			// values, while q.Run(runner) passes one and fails the check.
			ToLua.CheckArgsCount(L, 2);
			TORVITRO.Service.GeoQuery obj = (TORVITRO.Service.GeoQuery)ToLua.CheckObject(L, 1, typeof(TORVITRO.Service.GeoQuery));
			GG.ServiceFramework.IServiceRunner arg0 = (GG.ServiceFramework.IServiceRunner)ToLua.CheckObject(L, 2, typeof(GG.ServiceFramework.IServiceRunner));
			obj.Run(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Pulse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TORVITRO.Service.GeoQuery obj = (TORVITRO.Service.GeoQuery)ToLua.CheckObject(L, 1, typeof(TORVITRO.Service.GeoQuery));
			// The Lua number is narrowed to float before it reaches Pulse, so precision beyond a
			// float is lost.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.Pulse(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Terminate(IntPtr L)
	{
		try
		{
			// Terminate takes only the receiver, so the expected count is 1.
			ToLua.CheckArgsCount(L, 1);
			TORVITRO.Service.GeoQuery obj = (TORVITRO.Service.GeoQuery)ToLua.CheckObject(L, 1, typeof(TORVITRO.Service.GeoQuery));
			obj.Terminate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SimpleQuery(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TORVITRO.Service.GeoQuery obj = (TORVITRO.Service.GeoQuery)ToLua.CheckObject(L, 1, typeof(TORVITRO.Service.GeoQuery));
			string arg0 = ToLua.CheckString(L, 2);
			// The returned Task is pushed as a wrapped object, so the Lua caller can keep a handle
			// on the pending query.
			GG.ServiceFramework.Task ret = obj.SimpleQuery(arg0);
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Query(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TORVITRO.Service.GeoQuery obj = (TORVITRO.Service.GeoQuery)ToLua.CheckObject(L, 1, typeof(TORVITRO.Service.GeoQuery));
			string arg0 = ToLua.CheckString(L, 2);
			// Same checks as SimpleQuery; the string is passed through as the query's parameters.
			GG.ServiceFramework.Task ret = obj.Query(arg0);
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Id(IntPtr L)
	{
		// Unlike the method callbacks, the Id getter does no type check, and it reports a
		// nil-value message when slot 1 is nil.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.GeoQuery obj = (TORVITRO.Service.GeoQuery)o;
			string ret = obj.Id;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Id on a nil value" : e.Message);
		}
	}
}
