/*
 * Exposes the PutSetSuperPit class to Lua scripts. Register opens a class table tied to the C#
 * type, binds each Lua name to a static callback, adds a zero-argument constructor and a string
 * conversion, then closes the table. Each callback follows the same path: it reads its arguments
 * from the Lua stack at L, checks their count and type, calls the matching member on the instance
 * in slot 1, and pushes any result. It returns how many values it pushed. Any C# exception is
 * caught and turned into a Lua error through toluaL_exception. Register must run on a LuaState
 * before scripts on that state can use PutSetSuperPit.
 */
using System;
using UnityEngine;
using LuaInterface;

public class PutSetSuperPitWrap
{
	/// <summary>
	/// Every BeginClass call must be matched by the EndClass call at the end. RegFunction entries
	/// become callable methods on the class table. RegVar entries pair a getter with a setter, so
	/// Lua field reads and writes go through them.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(PutSetSuperPit), typeof(System.Object));
		L.RegFunction("AddBuilding", new LuaCSFunction(AddBuilding));
		L.RegFunction("onDrag", new LuaCSFunction(onDrag));
		L.RegFunction("updateWorldPos", new LuaCSFunction(updateWorldPos));
		L.RegFunction("IsCellEmpty", new LuaCSFunction(IsCellEmpty));
		L.RegFunction("isPutting", new LuaCSFunction(isPutting));
		L.RegFunction("SetTouch", new LuaCSFunction(SetTouch));
		L.RegFunction("IsTouching", new LuaCSFunction(IsTouching));
		L.RegFunction("PutEnd", new LuaCSFunction(PutEnd));
		L.RegFunction("ResetCSharpFlag", new LuaCSFunction(ResetCSharpFlag));
		// Lua scripts create instances with PutSetSuperPit.New(), which is bound here to the
		// constructor callback.
		L.RegFunction("New", new LuaCSFunction(_CreatePutSetSuperPit));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("IsPutting", new LuaCSFunction(get_IsPutting), new LuaCSFunction(set_IsPutting));
		L.RegVar("Go", new LuaCSFunction(get_Go), new LuaCSFunction(set_Go));
		L.RegVar("UiGo", new LuaCSFunction(get_UiGo), new LuaCSFunction(set_UiGo));
		L.RegVar("CellPos", new LuaCSFunction(get_CellPos), new LuaCSFunction(set_CellPos));
		L.RegVar("DataTable", new LuaCSFunction(get_DataTable), new LuaCSFunction(set_DataTable));
		L.RegVar("DragData", new LuaCSFunction(get_DragData), new LuaCSFunction(set_DragData));
		L.EndClass();
	}

	/// <summary>
	/// Marks the static method as a native callback target. Ahead-of-time compiled platforms need
	/// this mark so the Lua runtime can call back into managed code.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePutSetSuperPit(IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of arguments passed. Only an empty call is accepted.
			// For example, New() gives a count of 0, so the new object is pushed and the method
			// returns 1. New(5) gives a count of 1 and raises the ctor error instead.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				PutSetSuperPit obj = new PutSetSuperPit();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: PutSetSuperPit.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddBuilding(IntPtr L)
	{
		try
		{
			// The count of 2 includes the instance. With a colon call such as obj:AddBuilding(t),
			// obj sits in slot 1 and t in slot 2.
			ToLua.CheckArgsCount(L, 2);
			PutSetSuperPit obj = (PutSetSuperPit)ToLua.CheckObject(L, 1, typeof(PutSetSuperPit));
			// CheckLuaTable requires slot 2 to hold a Lua table, so a non-table argument fails
			// before AddBuilding runs.
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.AddBuilding(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onDrag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PutSetSuperPit obj = (PutSetSuperPit)ToLua.CheckObject(L, 1, typeof(PutSetSuperPit));
			// The drag position comes from slot 2 as a Vector3.
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.onDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int updateWorldPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PutSetSuperPit obj = (PutSetSuperPit)ToLua.CheckObject(L, 1, typeof(PutSetSuperPit));
			// Reads the argument the same way as onDrag and forwards it to updateWorldPos.
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.updateWorldPos(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsCellEmpty(IntPtr L)
	{
		try
		{
			// Query methods take only the instance, so the count is 1.
			ToLua.CheckArgsCount(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)ToLua.CheckObject(L, 1, typeof(PutSetSuperPit));
			bool o = obj.IsCellEmpty();
			LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that one value, the pushed boolean, is the call's result.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int isPutting(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)ToLua.CheckObject(L, 1, typeof(PutSetSuperPit));
			bool o = obj.isPutting();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTouch(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PutSetSuperPit obj = (PutSetSuperPit)ToLua.CheckObject(L, 1, typeof(PutSetSuperPit));
			// luaL_checkboolean requires an actual boolean in slot 2, so the Lua side must pass
			// true or false.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetTouch(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsTouching(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)ToLua.CheckObject(L, 1, typeof(PutSetSuperPit));
			bool o = obj.IsTouching();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PutEnd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)ToLua.CheckObject(L, 1, typeof(PutSetSuperPit));
			// PutEnd takes no arguments besides the instance and pushes nothing, so the callback
			// returns 0.
			obj.PutEnd();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ResetCSharpFlag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)ToLua.CheckObject(L, 1, typeof(PutSetSuperPit));
			// Like PutEnd, this forwards a call that takes only the instance and returns no value.
			obj.ResetCSharpFlag();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsPutting(IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil instance apart from other
		// failures. If slot 1 is nil, o stays null, the cast gives null, and reading IsPutting
		// throws. The catch then reports "attempt to index IsPutting on a nil value" rather than
		// the raw exception text.
		object o = null;

		try
		{
			// Property accessors use ToObject without a type check, unlike the methods'
			// CheckObject. If slot 1 holds an object of another type, the cast throws, and that
			// exception's own message is passed on.
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			bool ret = obj.IsPutting;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsPutting on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Go(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			GameObject ret = obj.Go;
			// The GameObject, Vector3 and LuaTable getters push through typed Push overloads.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Go on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UiGo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			GameObject ret = obj.UiGo;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index UiGo on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CellPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			Vector3 ret = obj.CellPos;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CellPos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DataTable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			LuaTable ret = obj.DataTable;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DataTable on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DragData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			DragAutoData ret = obj.DragData;
			// DragData goes out through PushObject rather than a typed Push overload.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DragData on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_IsPutting(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			// Setters read the new value from slot 2. Slot 1 still holds the instance.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsPutting = arg0;
			// Returning 0 means the assignment leaves no result on the Lua stack.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsPutting on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Go(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			// CheckUnityObject requires slot 2 to hold a GameObject before Go is replaced.
			GameObject arg0 = (GameObject)ToLua.CheckUnityObject(L, 2, typeof(GameObject));
			obj.Go = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Go on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_UiGo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			// UiGo is validated the same way as Go.
			GameObject arg0 = (GameObject)ToLua.CheckUnityObject(L, 2, typeof(GameObject));
			obj.UiGo = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index UiGo on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CellPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			// CellPos is read with ToVector3, the same way as the onDrag and updateWorldPos
			// arguments.
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.CellPos = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CellPos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_DataTable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			// DataTable only accepts a Lua table, checked by CheckLuaTable.
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.DataTable = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DataTable on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_DragData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PutSetSuperPit obj = (PutSetSuperPit)o;
			// CheckObject verifies that slot 2 is a DragAutoData before it is assigned, the same
			// check the methods use for the instance.
			DragAutoData arg0 = (DragAutoData)ToLua.CheckObject(L, 2, typeof(DragAutoData));
			obj.DragData = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DragData on a nil value" : e.Message);
		}
	}
}
