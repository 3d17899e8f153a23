/// <summary>
/// Lets Lua scripts drive a UIBattleAnimView, a MonoBehaviour, by binding seven of its methods plus
/// the equality and string metamethods. Register opens the class entry with MonoBehaviour as base,
/// attaches each callback by Lua name, and closes it; it must run before Lua can call any of them.
/// Each callback checks the exact argument count, type-checks the component at index 1 and the
/// other arguments in order, calls the matching method, and returns the number of values it pushed.
/// Lua tables and functions are passed on as LuaTable and LuaFunction handles, not converted
/// copies. Any exception is turned into a Lua error.
/// </summary>
public class UIBattleAnimViewWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIBattleAnimView), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("InitBattleView", InitBattleView);
		L.RegFunction("InitSkillPanel", InitSkillPanel);
		L.RegFunction("StartUpOnes", StartUpOnes);
		L.RegFunction("SetTimeFact", SetTimeFact);
		L.RegFunction("ResetPanelFire", ResetPanelFire);
		L.RegFunction("InstanceGo", InstanceGo);
		L.RegFunction("CloseView", CloseView);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitBattleView(System.IntPtr L)
	{
		try
		{
			// Three arguments are expected: the component, a table and a function.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UIBattleAnimView uIBattleAnimView = (UIBattleAnimView)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIBattleAnimView));
			// CheckLuaTable and CheckLuaFunction return handles to the Lua values at indexes 2 and
			// 3. InitBattleView receives those handles rather than C# collections or delegates.
			LuaInterface.LuaTable effDic = LuaInterface.ToLua.CheckLuaTable(L, 2);
			LuaInterface.LuaFunction loadEffectCall = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			uIBattleAnimView.InitBattleView(effDic, loadEffectCall);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitSkillPanel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UIBattleAnimView uIBattleAnimView = (UIBattleAnimView)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIBattleAnimView));
			// CheckUnityObject checks that both indexes 2 and 3 hold GameObjects, and they are
			// passed in that order.
			UnityEngine.GameObject go = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject go2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			uIBattleAnimView.InitSkillPanel(go, go2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StartUpOnes(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIBattleAnimView uIBattleAnimView = (UIBattleAnimView)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIBattleAnimView));
			LuaInterface.LuaTable missDic = LuaInterface.ToLua.CheckLuaTable(L, 2);
			uIBattleAnimView.StartUpOnes(missDic);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetTimeFact(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIBattleAnimView uIBattleAnimView = (UIBattleAnimView)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIBattleAnimView));
			// The Lua number arrives as a double and is narrowed to float before SetTimeFact
			// receives it.
			float num = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uIBattleAnimView.SetTimeFact(num);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetPanelFire(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIBattleAnimView uIBattleAnimView = (UIBattleAnimView)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIBattleAnimView));
			UnityEngine.GameObject go = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			uIBattleAnimView.ResetPanelFire(go);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InstanceGo(System.IntPtr L)
	{
		try
		{
			// Four arguments are expected in order: the component, a path string, a parent
			// GameObject and a number.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UIBattleAnimView uIBattleAnimView = (UIBattleAnimView)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIBattleAnimView));
			string path = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject father = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			// The last argument is narrowed from double to float; a value such as 2.5 survives
			// exactly because it is representable as a float.
			float destoryTime = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UnityEngine.GameObject o = uIBattleAnimView.InstanceGo(path, father, destoryTime);
			// The GameObject is pushed as a UnityEngine.Object, and returning 1 tells Lua there is
			// one result.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CloseView(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UIBattleAnimView uIBattleAnimView = (UIBattleAnimView)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIBattleAnimView));
			// CloseView takes no arguments besides the component, hence the count of 1.
			uIBattleAnimView.CloseView();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a non-Unity value makes the cast throw and become a
			// Lua error.
			UnityEngine.Object a = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object a2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// UnityEngine.Object's overloaded == treats a destroyed component as equal to nil.
			bool b = a == a2;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
