/*
 * Exposes GG.ServiceFramework.Task to Lua; the CompletedTask and ServiceTask bindings name it as
 * their base. Lua can create a task with New(), start it, attach a continuation and read Result.
 * Start and Continue push the Task they return, so Lua can chain calls on the value. Continue
 * accepts either a plain Lua function or an existing delegate of the right type.
 */
using System;
using LuaInterface;

public class GG_ServiceFramework_TaskWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(GG.ServiceFramework.Task), typeof(object), null);
		L.RegFunction("Start", new LuaCSFunction(GG_ServiceFramework_TaskWrap.Start));
		L.RegFunction("Continue", new LuaCSFunction(GG_ServiceFramework_TaskWrap.Continue));
		L.RegFunction("New", new LuaCSFunction(GG_ServiceFramework_TaskWrap._CreateGG_ServiceFramework_Task));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Result is read-only from Lua, because a getter is bound and the setter slot is null.
		L.RegVar("Result", new LuaCSFunction(GG_ServiceFramework_TaskWrap.get_Result), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGG_ServiceFramework_Task(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				GG.ServiceFramework.Task obj = new GG.ServiceFramework.Task();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GG.ServiceFramework.Task.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Start(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GG.ServiceFramework.Task task = (GG.ServiceFramework.Task)ToLua.CheckObject(L, 1, typeof(GG.ServiceFramework.Task));
			// The Task returned by Start is what gets pushed back to Lua, not the receiver.
			GG.ServiceFramework.Task value = task.Start();
			ToLua.PushObject(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Continue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GG.ServiceFramework.Task task = (GG.ServiceFramework.Task)ToLua.CheckObject(L, 1, typeof(GG.ServiceFramework.Task));
			Func<GG.ServiceFramework.Task, object> continuation = null;
			LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
			// Anything other than a Lua function must already be a Func<Task, object> userdata;
			// otherwise CheckObject raises a Lua error.
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				continuation = (Func<GG.ServiceFramework.Task, object>)ToLua.CheckObject(L, 2, typeof(Func<GG.ServiceFramework.Task, object>));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				// DelegateFactory wraps the Lua function in a Func<Task, object>, so the task can
				// call back into Lua with itself as the argument.
				continuation = (DelegateFactory.CreateDelegate(typeof(Func<GG.ServiceFramework.Task, object>), func) as Func<GG.ServiceFramework.Task, object>);
			}
			GG.ServiceFramework.Task value = task.Continue(continuation);
			ToLua.PushObject(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Result(IntPtr L)
	{
        object obj = null;
        try
        {
            // ToObject yields null for nil, so obj records whether self was missing. The catch
            // uses that to report indexing Result on a nil value instead of a bare null-reference
            // message.
            obj = ToLua.ToObject(L, 1);
            GG.ServiceFramework.Task task = (GG.ServiceFramework.Task)obj;
            object result = task.Result;
            // Push chooses the Lua representation from the runtime type of Result rather than
            // always pushing userdata.
            ToLua.Push(L, result);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Result on a nil value" : e.Message);
        }
    }
}
