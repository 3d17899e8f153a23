/*
 * Exposes a UITimerProgress component to Lua. Register declares the Lua class with MonoBehaviour
 * as its base and binds each Lua name to a static callback. Each callback checks the argument
 * count, takes self from stack slot 1, reads the remaining slots, calls the component, pushes any
 * result and returns how many values it pushed. An exception thrown along the way goes to
 * toluaL_exception, whose return value becomes the callback's result.
 */
using System;
using LuaInterface;

public class UITimerProgressWrap
{
	public UITimerProgressWrap()
	{
	}

	/// <summary>
	/// Every RegFunction call sits between BeginClass and EndClass, so the functions attach to the
	/// UITimerProgress class table. __eq and __tostring become its comparison and printing
	/// metamethods.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UITimerProgress), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("RestTime", new LuaCSFunction(UITimerProgressWrap.RestTime));
		L.RegFunction("init", new LuaCSFunction(UITimerProgressWrap.init));
		L.RegFunction("SetDirection", new LuaCSFunction(UITimerProgressWrap.SetDirection));
		L.RegFunction("getRemainTime", new LuaCSFunction(UITimerProgressWrap.getRemainTime));
		L.RegFunction("getTotalTime", new LuaCSFunction(UITimerProgressWrap.getTotalTime));
		L.RegFunction("__eq", new LuaCSFunction(UITimerProgressWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets this static method be passed as a native callback under
	/// ahead-of-time compilation. It returns 1 because it pushes one number, the value of RestTime.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RestTime(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UITimerProgress uITimerProgress = (UITimerProgress)ToLua.CheckObject(L, 1, typeof(UITimerProgress));
			double d = uITimerProgress.RestTime();
			LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int init(IntPtr L)
	{
		int result;
		try
		{
			// There are six slots: self, total time, remaining time, format, GameObject and
			// completion callback, in that order.
			ToLua.CheckArgsCount(L, 6);
			UITimerProgress uITimerProgress = (UITimerProgress)ToLua.CheckObject(L, 1, typeof(UITimerProgress));
			// Lua numbers arrive as doubles, and luaL_checknumber rejects a slot that does not
			// hold a number.
			double totalTime = LuaDLL.luaL_checknumber(L, 2);
			double remainTime = LuaDLL.luaL_checknumber(L, 3);
			string format = ToLua.CheckString(L, 4);
			UnityEngine.GameObject obj = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 5, typeof(UnityEngine.GameObject));
			LuaFunction onCompleted = ToLua.CheckLuaFunction(L, 6);
			uITimerProgress.init(totalTime, remainTime, format, obj, onCompleted);
			// Nothing is pushed, so 0 tells Lua the call returns no values.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetDirection(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UITimerProgress uITimerProgress = (UITimerProgress)ToLua.CheckObject(L, 1, typeof(UITimerProgress));
			bool isUp = LuaDLL.luaL_checkboolean(L, 2);
			uITimerProgress.SetDirection(isUp);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getRemainTime(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UITimerProgress uITimerProgress = (UITimerProgress)ToLua.CheckObject(L, 1, typeof(UITimerProgress));
			double d = uITimerProgress.getRemainTime();
			LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getTotalTime(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UITimerProgress uITimerProgress = (UITimerProgress)ToLua.CheckObject(L, 1, typeof(UITimerProgress));
			double d = uITimerProgress.getTotalTime();
			LuaDLL.lua_pushnumber(L, d);
			result = 1;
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
			// ToObject does no type check here, so a value that is not a Unity object makes the
			// cast throw, and the exception goes to toluaL_exception.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so a destroyed component compares
			// equal to null instead of by plain reference.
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
