/*
 * Exposes TORVITRO.Service.ClientCollector to Lua, with object as its registered base. Through the
 * bound methods, Lua can create a collector with New(), give it an IServiceRunner through Run and
 * advance it with a time step through Pulse. It can also obtain a Task through Collect, stop the
 * collector with Terminate and read its Id. Each callback type-checks self before forwarding, and
 * exceptions become Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class GG_Service_ClientCollectorWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(TORVITRO.Service.ClientCollector), typeof(object), null);
		L.RegFunction("Run", new LuaCSFunction(GG_Service_ClientCollectorWrap.Run));
		L.RegFunction("Pulse", new LuaCSFunction(GG_Service_ClientCollectorWrap.Pulse));
		L.RegFunction("Terminate", new LuaCSFunction(GG_Service_ClientCollectorWrap.Terminate));
		L.RegFunction("Collect", new LuaCSFunction(GG_Service_ClientCollectorWrap.Collect));
		L.RegFunction("New", new LuaCSFunction(GG_Service_ClientCollectorWrap._CreateGG_Service_ClientCollector));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("Id", new LuaCSFunction(GG_Service_ClientCollectorWrap.get_Id), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGG_Service_ClientCollector(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// Only the parameterless form exists, so calling New with any argument falls through
			// to the throw below.
			if (count == 0)
			{
				TORVITRO.Service.ClientCollector obj = new TORVITRO.Service.ClientCollector();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GG.Service.ClientCollector.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Run(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TORVITRO.Service.ClientCollector clientCollector = (TORVITRO.Service.ClientCollector)ToLua.CheckObject(L, 1, typeof(TORVITRO.Service.ClientCollector));
			// The runner is checked against the IServiceRunner interface, so any registered object
			// that implements it is accepted.
			GG.ServiceFramework.IServiceRunner runner = (GG.ServiceFramework.IServiceRunner)ToLua.CheckObject(L, 2, typeof(GG.ServiceFramework.IServiceRunner));
			clientCollector.Run(runner);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Pulse(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 2);
            TORVITRO.Service.ClientCollector clientCollector = (TORVITRO.Service.ClientCollector)ToLua.CheckObject(L, 1, typeof(TORVITRO.Service.ClientCollector));
            // The Lua double is narrowed to float, keeping about seven significant digits; for
            // example, 0.016666666666 becomes roughly 0.01666667.
            float deltaTime = (float)LuaDLL.luaL_checknumber(L, 2);
            clientCollector.Pulse(deltaTime);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Terminate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TORVITRO.Service.ClientCollector clientCollector = (TORVITRO.Service.ClientCollector)ToLua.CheckObject(L, 1, typeof(TORVITRO.Service.ClientCollector));
			clientCollector.Terminate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Collect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TORVITRO.Service.ClientCollector clientCollector = (TORVITRO.Service.ClientCollector)ToLua.CheckObject(L, 1, typeof(TORVITRO.Service.ClientCollector));
			// The Task is pushed as userdata, so Lua can call the Task binding's members on it,
			// such as Continue or Result.
			GG.ServiceFramework.Task o = clientCollector.Collect();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Id(IntPtr L)
	{
        object obj = null;
        try
        {
            // As with Task.Result, a nil self leaves obj null, and the catch reports indexing Id
            // on a nil value.
            obj = ToLua.ToObject(L, 1);
            TORVITRO.Service.ClientCollector clientCollector = (TORVITRO.Service.ClientCollector)obj;
            string id = clientCollector.Id;
            // Id is pushed as a plain Lua string rather than as userdata.
            LuaDLL.lua_pushstring(L, id);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Id on a nil value" : e.Message);
        }
    }
}
