/*
 * Exposes CountDown to Lua with three setup methods, equality, string conversion and a read-write
 * ISMesh property. Register binds these names on the LuaState. Each method callback first demands
 * an exact argument count and then type-checks every argument with the Check helpers, so a
 * mismatch raises a Lua error before the CountDown instance is called. Property callbacks take the
 * instance from stack slot 1 and give a readable message when it is nil.
 */
using UnityEngine;
using System;

public class CountDownWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CountDown), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("init", init);
		L.RegFunction("initAddition", initAddition);
		L.RegFunction("SetCountDown", SetCountDown);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("ISMesh", get_ISMesh, set_ISMesh);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int init(IntPtr L)
	{
		try
		{
			// Four stack values are required: the CountDown itself (slot 1, as in a colon call),
			// then a number, a string and a Lua function. Any other count raises an error before
			// the object is touched.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			CountDown obj = (CountDown)LuaInterface.ToLua.CheckObject(L, 1, typeof(CountDown));
			double arg0 = (double)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			obj.init(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int initAddition(IntPtr L)
	{
		try
		{
			// The arguments are the same as init with one more string before the function, so five
			// stack values are required.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			CountDown obj = (CountDown)LuaInterface.ToLua.CheckObject(L, 1, typeof(CountDown));
			double arg0 = (double)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			LuaInterface.LuaFunction arg3 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
			obj.initAddition(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetCountDown(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			CountDown obj = (CountDown)LuaInterface.ToLua.CheckObject(L, 1, typeof(CountDown));
			// The order differs from init and initAddition: a boolean comes first, then the
			// number, string and function.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			double arg1 = (double)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			LuaInterface.LuaFunction arg3 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
			obj.SetCountDown(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean is left on the stack, so the callback returns 1.
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ISMesh(IntPtr L)
	{
		object o = null;

		try
		{
			// If slot 1 holds nil, o stays null, the cast succeeds, and reading ISMesh throws. The
			// catch then reports "attempt to index ISMesh on a nil value" instead of the raw
			// exception text.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CountDown obj = (CountDown)o;
			bool ret = obj.ISMesh;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ISMesh on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ISMesh(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CountDown obj = (CountDown)o;
			// Slot 2 must be a boolean. Anything else raises an error here, and ISMesh keeps its
			// previous value.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.ISMesh = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ISMesh on a nil value" : e.Message);
		}
	}
}
