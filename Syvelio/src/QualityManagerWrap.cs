/*
 * Exposes QualityManager's static effect-quality setting to Lua. Register installs a
 * "QualityManager" library whose callbacks read the current level, set a new one, or return the
 * class type. Scripts cannot create instances.
 */
using System;
using LuaInterface;

public class QualityManagerWrap
{
	public static void Register(IntPtr L)
	{
		{
			LuaMethod[] regs = new LuaMethod[]
			{
				new LuaMethod("SetFxQuality", SetFxQuality),
				new LuaMethod("New", _CreateQualityManager),
				new LuaMethod("GetClassType", GetClassType),
			};

			LuaField[] fields = new LuaField[]
			{
				new LuaField("FxQualityLevel", get_FxQualityLevel, null),
			};

			LuaScriptMgr.RegisterLib(L, "QualityManager", typeof(QualityManager), regs, fields, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateQualityManager(IntPtr L)
	{
		// Raises a Lua error, so calling New from a script never yields an object.
		LuaDLL.luaL_error(L, "QualityManager class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(QualityManager);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FxQualityLevel(IntPtr L)
	{
		LuaScriptMgr.Push(L, QualityManager.FxQualityLevel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFxQuality(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The cast drops any fractional part, so a script passing 2.7 sets level 2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		QualityManager.SetFxQuality(arg0);
		return 0;
	}
}
