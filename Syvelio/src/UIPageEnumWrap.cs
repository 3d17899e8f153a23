/*
 * Exposes the UIPageEnum values to Lua as read-only members of an enum table, plus IntToEnum to
 * turn a number back into the enum; each callback pushes one value.
 */
using System;
using LuaInterface;

public class UIPageEnumWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UIPageEnum));
		L.RegVar("Prev", new LuaCSFunction(UIPageEnumWrap.get_Prev), null);
		L.RegVar("Current", new LuaCSFunction(UIPageEnumWrap.get_Current), null);
		L.RegVar("Next", new LuaCSFunction(UIPageEnumWrap.get_Next), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(UIPageEnumWrap.IntToEnum));
		L.EndEnum();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Prev(IntPtr L)
	{
		ToLua.Push(L, UIPageEnum.Prev);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Current(IntPtr L)
	{
		ToLua.Push(L, UIPageEnum.Current);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Next(IntPtr L)
	{
		ToLua.Push(L, UIPageEnum.Next);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// The int cast truncates the double toward zero, so 1.9 becomes 1; the enum cast keeps any
		// int, named member or not.
		int num = (int)LuaDLL.lua_tonumber(L, 1);
		UIPageEnum enumObject = (UIPageEnum)num;
		ToLua.Push(L, enumObject);
		return 1;
	}
}
