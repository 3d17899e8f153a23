/*
 * Exposes the PutSetMonsterBoss component, a MonoBehaviour, to Lua through ToLua callbacks.
 * Register runs against a LuaState and opens a class table with MonoBehaviour as its base. It
 * binds six methods, the == and tostring metamethods, and five read/write properties, then closes
 * the table. Each static callback reads the instance from Lua stack slot 1 and any argument from
 * slot 2, then calls the matching member. It returns how many values it pushed back to Lua. Any
 * .NET exception is caught and handed to toluaL_exception, which reports it to Lua as an error.
 */
using System;

public class PutSetMonsterBossWrap
{
	public PutSetMonsterBossWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// Naming MonoBehaviour as the base lets Lua code on this class reach the members
		// registered for that base type too.
		L.BeginClass(typeof(PutSetMonsterBoss), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("AddBuilding", PutSetMonsterBossWrap.AddBuilding);
		L.RegFunction("onDrag", PutSetMonsterBossWrap.onDrag);
		L.RegFunction("updateWorldPos", PutSetMonsterBossWrap.updateWorldPos);
		L.RegFunction("isPutting", PutSetMonsterBossWrap.isPutting);
		L.RegFunction("isBuildShow", PutSetMonsterBossWrap.isBuildShow);
		L.RegFunction("PutEnd", PutSetMonsterBossWrap.PutEnd);
		// __eq is the Lua metamethod behind ==, so comparing two of these objects in Lua is routed
		// to op_Equality below.
		L.RegFunction("__eq", PutSetMonsterBossWrap.op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so reading obj.IsPutting in Lua calls
		// get_IsPutting and assigning it calls set_IsPutting.
		L.RegVar("IsPutting", PutSetMonsterBossWrap.get_IsPutting, PutSetMonsterBossWrap.set_IsPutting);
		L.RegVar("Go", PutSetMonsterBossWrap.get_Go, PutSetMonsterBossWrap.set_Go);
		L.RegVar("UiGo", PutSetMonsterBossWrap.get_UiGo, PutSetMonsterBossWrap.set_UiGo);
		L.RegVar("CellPos", PutSetMonsterBossWrap.get_CellPos, PutSetMonsterBossWrap.set_CellPos);
		L.RegVar("DataTable", PutSetMonsterBossWrap.get_DataTable, PutSetMonsterBossWrap.set_DataTable);
		// EndClass closes the class table opened by BeginClass, so every registration must come
		// before it.
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddBuilding(IntPtr L)
	{
		int result;
		try
		{
			// Lua calls this as obj:AddBuilding(tbl), which puts the instance in slot 1 and the
			// table in slot 2. Any other argument count fails here and becomes a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)LuaInterface.ToLua.CheckObject(L, 1, typeof(PutSetMonsterBoss));
			LuaInterface.LuaTable info = LuaInterface.ToLua.CheckLuaTable(L, 2);
			putSetMonsterBoss.AddBuilding(info);
			// Zero tells Lua that no results were pushed.
			result = 0;
		}
		catch (Exception e)
		{
			// Whatever toluaL_exception returns is passed on as this callback's result.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int onDrag(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)LuaInterface.ToLua.CheckObject(L, 1, typeof(PutSetMonsterBoss));
			// ToVector3 reads slot 2 as a Vector3, and there is no separate type check on that
			// slot here.
			UnityEngine.Vector3 eventData = LuaInterface.ToLua.ToVector3(L, 2);
			putSetMonsterBoss.onDrag(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int updateWorldPos(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)LuaInterface.ToLua.CheckObject(L, 1, typeof(PutSetMonsterBoss));
			UnityEngine.Vector3 pos = LuaInterface.ToLua.ToVector3(L, 2);
			// The vector from slot 2 is handed to updateWorldPos as is.
			putSetMonsterBoss.updateWorldPos(pos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int isPutting(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)LuaInterface.ToLua.CheckObject(L, 1, typeof(PutSetMonsterBoss));
			bool b = putSetMonsterBoss.isPutting();
			// The boolean is pushed onto the Lua stack, and a result of 1 tells Lua that exactly
			// one value comes back.
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int isBuildShow(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)LuaInterface.ToLua.CheckObject(L, 1, typeof(PutSetMonsterBoss));
			// isBuildShow has the same shape as isPutting: the instance is the only argument and
			// one boolean is returned.
			bool b = putSetMonsterBoss.isBuildShow();
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PutEnd(IntPtr L)
	{
		int result;
		try
		{
			// PutEnd takes no arguments besides the instance, so the expected count is 1.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)LuaInterface.ToLua.CheckObject(L, 1, typeof(PutSetMonsterBoss));
			putSetMonsterBoss.PutEnd();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to UnityEngine.Object, so a non-Unity value on either side
			// throws here and becomes a Lua error.
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Because both variables are typed UnityEngine.Object, this == uses the operator
			// declared on that class rather than plain object reference comparison.
			bool value = x == y;
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsPutting(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			// Property getters use ToObject and do no argument-count check. If slot 1 holds nil,
			// obj stays null and the cast succeeds, but reading the member then throws.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			bool isPutting = putSetMonsterBoss.IsPutting;
			LuaInterface.LuaDLL.lua_pushboolean(L, isPutting);
			result = 1;
		}
		catch (Exception e)
		{
			// The message depends on obj. If obj is null, the reported text is the fixed nil-index
			// message. If obj is set, for example a wrong type that fails the cast, the
			// exception's own message is used.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index IsPutting on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Go(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			UnityEngine.GameObject go = putSetMonsterBoss.Go;
			// The GameObject is pushed with the general Push overload, and the getter reports one
			// result.
			LuaInterface.ToLua.Push(L, go);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index Go on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_UiGo(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			UnityEngine.GameObject uiGo = putSetMonsterBoss.UiGo;
			LuaInterface.ToLua.Push(L, uiGo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index UiGo on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_CellPos(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			UnityEngine.Vector3 cellPos = putSetMonsterBoss.CellPos;
			// The Vector3 is pushed onto the Lua stack.
			LuaInterface.ToLua.Push(L, cellPos);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index CellPos on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_DataTable(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			LuaInterface.LuaTable dataTable = putSetMonsterBoss.DataTable;
			// The stored LuaTable reference is pushed back to Lua.
			LuaInterface.ToLua.Push(L, dataTable);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index DataTable on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsPutting(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			// luaL_checkboolean requires a boolean in slot 2, and any other type raises an error
			// that the catch below reports.
			bool isPutting = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			putSetMonsterBoss.IsPutting = isPutting;
			// Setters push nothing and return zero results.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index IsPutting on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Go(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			// CheckUnityObject checks that slot 2 holds a GameObject before the double cast
			// through object.
			UnityEngine.GameObject go = (UnityEngine.GameObject)((object)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject)));
			putSetMonsterBoss.Go = go;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index Go on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_UiGo(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			// The UiGo setter checks and casts slot 2 the same way as set_Go.
			UnityEngine.GameObject uiGo = (UnityEngine.GameObject)((object)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject)));
			putSetMonsterBoss.UiGo = uiGo;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index UiGo on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_CellPos(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			// ToVector3 converts slot 2 the same way as onDrag.
			UnityEngine.Vector3 cellPos = LuaInterface.ToLua.ToVector3(L, 2);
			putSetMonsterBoss.CellPos = cellPos;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index CellPos on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_DataTable(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			PutSetMonsterBoss putSetMonsterBoss = (PutSetMonsterBoss)obj;
			// CheckLuaTable requires a table in slot 2 before DataTable is replaced.
			LuaInterface.LuaTable dataTable = LuaInterface.ToLua.CheckLuaTable(L, 2);
			putSetMonsterBoss.DataTable = dataTable;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index DataTable on a nil value");
		}
		return result;
	}
}
