/*
 * Exposes a UITurntable component to Lua with the same registration and callback pattern. Each
 * callback checks its argument count, takes self from slot 1, calls the component and returns how
 * many values it pushed. Exceptions go to toluaL_exception.
 */
using System;
using LuaInterface;

public class UITurntableWrap
{
	public UITurntableWrap()
	{
	}

	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UITurntable), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("StopCoroutines", new LuaCSFunction(UITurntableWrap.StopCoroutines));
		L.RegFunction("StartCoroutineExcuteTurntable", new LuaCSFunction(UITurntableWrap.StartCoroutineExcuteTurntable));
		L.RegFunction("__eq", new LuaCSFunction(UITurntableWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopCoroutines(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UITurntable uITurntable = (UITurntable)ToLua.CheckObject(L, 1, typeof(UITurntable));
			uITurntable.StopCoroutines();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartCoroutineExcuteTurntable(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UITurntable uITurntable = (UITurntable)ToLua.CheckObject(L, 1, typeof(UITurntable));
			Action onComplete = null;
			LuaTypes argType = LuaDLL.lua_type(L, 2);
			// The completion callback can arrive in two forms. A plain Lua function is wrapped
			// into an Action by DelegateFactory. Any other value in slot 2 goes through
			// CheckObject as an Action.
			if (argType != LuaTypes.LUA_TFUNCTION)
			{
				onComplete = (Action)ToLua.CheckObject(L, 2, typeof(Action));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				onComplete = DelegateFactory.CreateDelegate(typeof(Action), func) as Action;
			}
			// The cast truncates toward zero, so 2.7 becomes 2 and -1.5 becomes -1. No range check
			// is done here.
			int endPartIndex = (int)LuaDLL.luaL_checknumber(L, 3);
			uITurntable.StartCoroutineExcuteTurntable(onComplete, endPartIndex);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This is the same Unity equality used for timers, so a destroyed turntable compares
			// equal to null.
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
