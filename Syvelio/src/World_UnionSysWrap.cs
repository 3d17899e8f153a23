/*
 * Binds the World.UnionSys MonoBehaviour into Lua. Register builds a table of method callbacks and
 * a table of field accessor pairs, then passes both to LuaScriptMgr.RegisterLib under the name
 * World.UnionSys with MonoBehaviour as the base type. Each callback reads its arguments off the
 * Lua stack L, calls into the C# object, and returns how many values it pushed back. The field
 * getters and setters share one guard that turns a missing object into a Lua error. New always
 * raises an error, so Lua cannot construct instances.
 */
using LuaInterface;
using System;
using Object = UnityEngine.Object;

public class World_UnionSysWrap
{
	/// <summary>
	/// Raises a Lua error on every call, so Lua code can only work with instances obtained some
	/// other way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateWorld_UnionSys(IntPtr L)
	{
		LuaDLL.luaL_error(L, "World.UnionSys class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// This cached Type is what GetClassType pushes, so every call reuses one typeof result.
	/// </summary>
	static Type classType = typeof(World.UnionSys);

	public static void Register(IntPtr L)
	{
		// Each Lua name maps to one of the static callbacks below. __eq is a Lua metamethod name,
		// so comparing two UnionSys values with == in Lua runs Lua_Eq.
		var methods = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("addBuilding", addBuilding),
			new LuaMethod("addDragBuild", addDragBuild),
			new LuaMethod("isPutting", isPutting),
			new LuaMethod("isBuildShow", isBuildShow),
			new LuaMethod("setPutting", setPutting),
			new LuaMethod("onDrag", onDrag),
			new LuaMethod("InstanceBuliding", InstanceBuliding),
			new LuaMethod("leave", leave),
			new LuaMethod("updateWorldPos", updateWorldPos),
			new LuaMethod("getLua", getLua),
			new LuaMethod("updateGrid", updateGrid),
			new LuaMethod("isCellEmpty", isCellEmpty),
			new LuaMethod("New", _CreateWorld_UnionSys),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		// Each entry pairs a Lua-visible field name with a getter and a setter. Every field listed
		// here has a setter, so none is read-only from Lua.
		var fields = new LuaField[]
		{
			new LuaField("m_bPutting", get_m_bPutting, set_m_bPutting),
			new LuaField("m_go", get_m_go, set_m_go),
			new LuaField("m_uiGo", get_m_uiGo, set_m_uiGo),
			new LuaField("m_effectGo", get_m_effectGo, set_m_effectGo),
			new LuaField("m_uiNameGo", get_m_uiNameGo, set_m_uiNameGo),
			new LuaField("mCellPos", get_mCellPos, set_mCellPos),
			new LuaField("m_luaUnionSys", get_m_luaUnionSys, set_m_luaUnionSys),
			new LuaField("mWhiteGridArr", get_mWhiteGridArr, set_mWhiteGridArr),
			new LuaField("mRedGridArr", get_mRedGridArr, set_mRedGridArr),
		};

		LuaScriptMgr.RegisterLib(L, "World.UnionSys", typeof(World.UnionSys), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Every get_ method below follows this pattern: index 1 holds the wrapped object, the field
	/// value is pushed, and 1 is returned so Lua receives exactly one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_bPutting(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			// A missing object produces one of two messages. If the value at index 1 is a Lua
			// table, the field name is reported as an unknown member; for any other value,
			// including nil, the message says nil was indexed.
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_bPutting");
			else
				LuaDLL.luaL_error(L, "attempt to index m_bPutting on a nil value");
		}

		LuaScriptMgr.Push(L, v.m_bPutting);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_go(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_go");
			else
				LuaDLL.luaL_error(L, "attempt to index m_go on a nil value");
		}

		LuaScriptMgr.Push(L, v.m_go);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_uiGo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_uiGo");
			else
				LuaDLL.luaL_error(L, "attempt to index m_uiGo on a nil value");
		}

		LuaScriptMgr.Push(L, v.m_uiGo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_effectGo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_effectGo");
			else
				LuaDLL.luaL_error(L, "attempt to index m_effectGo on a nil value");
		}

		LuaScriptMgr.Push(L, v.m_effectGo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_uiNameGo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_uiNameGo");
			else
				LuaDLL.luaL_error(L, "attempt to index m_uiNameGo on a nil value");
		}

		LuaScriptMgr.Push(L, v.m_uiNameGo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mCellPos(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name mCellPos");
			else
				LuaDLL.luaL_error(L, "attempt to index mCellPos on a nil value");
		}

		// Vector3 is a struct, so the pushed value is a copy of the field. To change the position,
		// Lua must assign mCellPos again, which goes through set_mCellPos.
		LuaScriptMgr.Push(L, v.mCellPos);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_luaUnionSys(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_luaUnionSys");
			else
				LuaDLL.luaL_error(L, "attempt to index m_luaUnionSys on a nil value");
		}

		LuaScriptMgr.Push(L, v.m_luaUnionSys);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mWhiteGridArr(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name mWhiteGridArr");
			else
				LuaDLL.luaL_error(L, "attempt to index mWhiteGridArr on a nil value");
		}

		// Arrays go through PushArray rather than Push. The white and red grid getters are the
		// only accessors here that use it.
		LuaScriptMgr.PushArray(L, v.mWhiteGridArr);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mRedGridArr(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name mRedGridArr");
			else
				LuaDLL.luaL_error(L, "attempt to index mRedGridArr on a nil value");
		}

		LuaScriptMgr.PushArray(L, v.mRedGridArr);
		return 1;
	}

	/// <summary>
	/// Every set_ method below follows this pattern. The object is read from index 1, index 2 is
	/// not read, and the new value comes from index 3. The method returns 0 because an assignment
	/// gives nothing back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_bPutting(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_bPutting");
			else
				LuaDLL.luaL_error(L, "attempt to index m_bPutting on a nil value");
		}

		v.m_bPutting = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_go(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_go");
			else
				LuaDLL.luaL_error(L, "attempt to index m_go on a nil value");
		}

		// The value at index 3 is fetched as a Unity object of type GameObject and then cast.
		// m_uiGo, m_effectGo and m_uiNameGo use the same conversion.
		v.m_go = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_uiGo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_uiGo");
			else
				LuaDLL.luaL_error(L, "attempt to index m_uiGo on a nil value");
		}

		v.m_uiGo = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_effectGo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_effectGo");
			else
				LuaDLL.luaL_error(L, "attempt to index m_effectGo on a nil value");
		}

		v.m_effectGo = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_uiNameGo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_uiNameGo");
			else
				LuaDLL.luaL_error(L, "attempt to index m_uiNameGo on a nil value");
		}

		v.m_uiNameGo = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mCellPos(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name mCellPos");
			else
				LuaDLL.luaL_error(L, "attempt to index mCellPos on a nil value");
		}

		// GetVector3 reads the value at index 3 into a Vector3, which replaces the whole field at
		// once.
		v.mCellPos = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_luaUnionSys(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_luaUnionSys");
			else
				LuaDLL.luaL_error(L, "attempt to index m_luaUnionSys on a nil value");
		}

		// The object keeps the LuaTable it is handed here, and get_m_luaUnionSys later pushes that
		// table back.
		v.m_luaUnionSys = LuaScriptMgr.GetLuaTable(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mWhiteGridArr(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name mWhiteGridArr");
			else
				LuaDLL.luaL_error(L, "attempt to index mWhiteGridArr on a nil value");
		}

		// The Lua value at index 3 is converted into a GameObject array that replaces the field's
		// array reference. mRedGridArr is set the same way.
		v.mWhiteGridArr = LuaScriptMgr.GetArrayObject<UnityEngine.GameObject>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mRedGridArr(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		World.UnionSys v = (World.UnionSys)o;

		if (v == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name mRedGridArr");
			else
				LuaDLL.luaL_error(L, "attempt to index mRedGridArr on a nil value");
		}

		v.mRedGridArr = LuaScriptMgr.GetArrayObject<UnityEngine.GameObject>(L, 3);
		return 0;
	}

	/// <summary>
	/// Every method wrapper follows this pattern. The call must use colon syntax or pass self
	/// explicitly, so that index 1 is the UnionSys itself. CheckArgsCount counts that self slot,
	/// and GetUnityObjectSelf fetches the object by its type name. For example, obj:Init() leaves
	/// one value on the stack, which matches CheckArgsCount(L, 1).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addBuilding(IntPtr L)
	{
		// Two slots are expected: self plus a Lua table, as in obj:addBuilding(t).
		LuaScriptMgr.CheckArgsCount(L, 2);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		obj.addBuilding(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addDragBuild(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		obj.addDragBuild();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isPutting(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		// The bool result is pushed and 1 is returned. isPutting, isBuildShow and isCellEmpty all
		// work this way.
		System.Boolean o = obj.isPutting();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isBuildShow(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		System.Boolean o = obj.isBuildShow();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPutting(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		// obj:setPutting(true) puts self at index 1 and true at index 2, giving the two slots
		// checked above.
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setPutting(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onDrag(IntPtr L)
	{
		// Three slots are expected: self and two Vector3 values. They reach onDrag in stack order,
		// with index 2 as the first argument and index 3 as the second.
		LuaScriptMgr.CheckArgsCount(L, 3);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
		obj.onDrag(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InstanceBuliding(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		obj.InstanceBuliding();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int leave(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		obj.leave();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateWorldPos(IntPtr L)
	{
		// Two slots are expected: self plus one Vector3 read from index 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.updateWorldPos(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getLua(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		// Nothing is pushed and 0 is returned, so obj:getLua() gives no values back to Lua.
		obj.getLua();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateGrid(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		obj.updateGrid();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isCellEmpty(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		World.UnionSys obj = (World.UnionSys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "World.UnionSys");
		System.Boolean o = obj.isCellEmpty();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// This runs as the __eq metamethod, with both operands on the stack. The as cast turns any
		// operand that is not a UnityEngine.Object into null. The == used here is
		// UnityEngine.Object's overloaded operator, so a destroyed object compares equal to null,
		// and two references to the same live object compare equal.
		Object lhs = LuaScriptMgr.GetLuaObject(L, 1) as Object;
		Object rhs = LuaScriptMgr.GetLuaObject(L, 2) as Object;
		var ret = lhs == rhs;
		LuaScriptMgr.Push(L, ret);
		return 1;
	}
}
