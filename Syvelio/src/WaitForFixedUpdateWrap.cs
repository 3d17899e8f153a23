/*
 * Exposes Unity's WaitForFixedUpdate to Lua under the library name UnityEngine.WaitForFixedUpdate,
 * with YieldInstruction given as its base type. Lua gets two functions: New, which pushes a fresh
 * instance, and GetClassType, which pushes the cached Type.
 */
using LuaInterface;
using System;
using UnityEngine;

public class WaitForFixedUpdateWrap
{
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateWaitForFixedUpdate(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New takes no arguments; any value on the Lua stack raises a Lua error instead of
		// building an object.
		if (count == 0)
		{
			WaitForFixedUpdate obj = new WaitForFixedUpdate();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: WaitForFixedUpdate.New");
			return 0;
		}
	}

	static Type classType = typeof(WaitForFixedUpdate);

	public static void Register(IntPtr L)
	{
		var methods = new LuaMethod[]
		{
			new LuaMethod("New", _CreateWaitForFixedUpdate),
			new LuaMethod("GetClassType", GetClassType)
		};

		var fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "UnityEngine.WaitForFixedUpdate", typeof(WaitForFixedUpdate), methods, fields, typeof(YieldInstruction));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
}
