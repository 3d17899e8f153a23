/*
 * Exposes GG.ServiceFramework.CompletedTask to Lua as a subclass of the Task binding. It adds only
 * a New constructor and string conversion.
 */
using System;
using LuaInterface;

public class GG_ServiceFramework_CompletedTaskWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(GG.ServiceFramework.CompletedTask), typeof(GG.ServiceFramework.Task), null);
		L.RegFunction("New", new LuaCSFunction(GG_ServiceFramework_CompletedTaskWrap._CreateGG_ServiceFramework_CompletedTask));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGG_ServiceFramework_CompletedTask(IntPtr L)
	{
		try
		{
			// New takes exactly one argument. ToVarObject converts whatever Lua value was passed
			// into a C# object for the constructor, and any other argument count ends in a Lua
			// error.
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				object result2 = ToLua.ToVarObject(L, 1);
				GG.ServiceFramework.CompletedTask obj = new GG.ServiceFramework.CompletedTask(result2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GG.ServiceFramework.CompletedTask.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
