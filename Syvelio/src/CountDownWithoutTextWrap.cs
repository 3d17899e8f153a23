/*
 * Exposes CountDownWithoutText to Lua as a class based on MonoBehaviour, with an overloaded init,
 * equality and string conversion. Register must run on a LuaState before Lua code can reach these.
 * Each callback reads its arguments off the Lua stack, calls the C# object, and returns how many
 * results it pushed. Any exception is caught and turned into a Lua error.
 */
using UnityEngine;
using System;

public class CountDownWithoutTextWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
        // The base type passed here lets Lua reach members registered for MonoBehaviour through
        // this class.
        L.BeginClass(typeof(CountDownWithoutText), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("init", init);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int init(IntPtr L)
	{
		try
		{
			// The stack size and type check pick the overload. Three values (self, number,
			// function) select the LuaFunction form. Four values (self, number, Action-compatible
			// value, boolean) select the Action form. Any other shape falls through to the error
			// below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CountDownWithoutText), typeof(double), typeof(LuaInterface.LuaFunction)))
			{
				CountDownWithoutText obj = (CountDownWithoutText)LuaInterface.ToLua.ToObject(L, 1);
				double arg0 = (double)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.ToLuaFunction(L, 3);
				obj.init(arg0, arg1);
				return 0;
			}
            else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(CountDownWithoutText), typeof(double), typeof(System.Action), typeof(bool)))
			{
				CountDownWithoutText obj = (CountDownWithoutText)LuaInterface.ToLua.ToObject(L, 1);
				double arg0 = (double)LuaInterface.LuaDLL.lua_tonumber(L, 2);
                System.Action arg1 = null;
                LuaInterface.LuaTypes funcType1 =  LuaInterface.LuaDLL.lua_type(L, 3);
                // A third argument that is already an Action is used unchanged. A Lua function is
                // wrapped into an Action by DelegateFactory so that C# can invoke it.
                if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
                {
                     arg1 = (System.Action)LuaInterface.ToLua.ToObject(L, 3);
                }
                else
                {
                    LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
                    arg1 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
                }
				bool arg2 = LuaInterface.LuaDLL.lua_toboolean(L, 4);
				obj.init(arg0, arg1, arg2);
				return 0;
			}
            
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CountDownWithoutText.init");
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
            // This uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal
            // to null. A value that is not a Unity object fails the cast and becomes a Lua error.
            bool o = arg0 == arg1;
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
