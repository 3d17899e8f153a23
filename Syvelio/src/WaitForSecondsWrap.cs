/*
 * Exposes Unity's WaitForSeconds to Lua under the library name UnityEngine.WaitForSeconds, with
 * YieldInstruction given as its base type. New takes exactly one number and pushes a new instance.
 * GetClassType pushes the cached Type.
 */
using LuaInterface;
using System;
using UnityEngine;

public class WaitForSecondsWrap
{
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateWaitForSeconds(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			// The Lua number arrives as a double and is narrowed to float, so 1.5 becomes 1.5f.
			Single arg0 = (Single)LuaScriptMgr.GetNumber(L, 1);
			WaitForSeconds obj = new WaitForSeconds(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: WaitForSeconds.New");
			return 0;
		}
	}

	static Type classType = typeof(WaitForSeconds);

	public static void Register(IntPtr L)
	{
		var methods = new LuaMethod[]
		{
			new LuaMethod("New", _CreateWaitForSeconds),
			new LuaMethod("GetClassType", GetClassType)
		};

		var fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UnityEngine.WaitForSeconds", typeof(WaitForSeconds), methods, fields, typeof(YieldInstruction));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
}
