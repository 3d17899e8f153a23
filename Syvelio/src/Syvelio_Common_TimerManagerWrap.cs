/// <summary>
/// Lets Lua scripts create and drive TimerManager objects. Register declares the class in the Lua
/// state and binds each Lua name to one of the static callbacks below. Each callback reads its
/// arguments from the Lua stack by position, with slot 1 holding the manager, calls the matching C#
/// member and returns how many values it pushed. C# exceptions are passed to toluaL_exception
/// rather than escaping into native code.
/// </summary>
public class Syvelio_Common_TimerManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass must come before every RegFunction and RegVar call and EndClass after them,
		// so each name lands in the TimerManager table.
		L.BeginClass(typeof(Syvelio.Common.TimerManager), typeof(System.Object), null);
		L.RegFunction("AddTimer", AddTimer);
		L.RegFunction("RemoveTimer", RemoveTimer);
		L.RegFunction("Tick", Tick);
		L.RegFunction("Clear", Clear);
		L.RegFunction("New", _CreateSyvelio_Common_TimerManager);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Instance gets a getter and a null setter, so Lua can read it but not assign it.
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateSyvelio_Common_TimerManager(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// lua_gettop counts the arguments, so TimerManager.New() builds one object while
			// TimerManager.New(5) sees count 1 and raises a Lua error.
			if (count == 0)
			{
				Syvelio.Common.TimerManager obj = new Syvelio.Common.TimerManager();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Syvelio.Common.TimerManager.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddTimer(System.IntPtr L)
	{
		try
		{
			// Four slots are required: the manager, a string, a number and a Lua function, so
			// mgr:AddTimer(name, n, fn) supplies slot 1 through the colon.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Syvelio.Common.TimerManager obj = (Syvelio.Common.TimerManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Common.TimerManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// luaL_checknumber yields a double and the int cast drops the fraction, so 2.9 reaches
			// AddTimer as 2.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			obj.AddTimer(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveTimer(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Syvelio.Common.TimerManager obj = (Syvelio.Common.TimerManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Common.TimerManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.RemoveTimer(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Tick(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Syvelio.Common.TimerManager obj = (Syvelio.Common.TimerManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Common.TimerManager));
			obj.Tick();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Syvelio.Common.TimerManager obj = (Syvelio.Common.TimerManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Common.TimerManager));
			obj.Clear();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		try
		{
			// Reads the static Instance on every access and returns it as the single result.
			LuaInterface.ToLua.PushObject(L, Syvelio.Common.TimerManager.Instance);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
