/*
 * Exposes GG.ServiceFramework.ServiceTask to Lua as a subclass of the Task binding, with a New
 * constructor that takes the service ids.
 */
using System;
using LuaInterface;

public class GG_ServiceFramework_ServiceTaskWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(GG.ServiceFramework.ServiceTask), typeof(GG.ServiceFramework.Task), null);
		L.RegFunction("New", new LuaCSFunction(GG_ServiceFramework_ServiceTaskWrap._CreateGG_ServiceFramework_ServiceTask));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGG_ServiceFramework_ServiceTask(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				// CheckStringArray converts argument 1 to a string[] and raises a Lua error when
				// the value can't be read as one. Calls with zero or two arguments skip this and
				// reach the throw below.
				string[] serviceIds = ToLua.CheckStringArray(L, 1);
				GG.ServiceFramework.ServiceTask obj = new GG.ServiceFramework.ServiceTask(serviceIds);
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GG.ServiceFramework.ServiceTask.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
