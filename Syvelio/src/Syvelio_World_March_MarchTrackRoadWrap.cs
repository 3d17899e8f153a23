/*
 * Lets Lua create and drive MarchTrackRoad, a plain C# class registered with System.Object as its
 * base. Register binds a New constructor and methods that set up or refresh the road from two
 * Vector3 positions and a Lua table. It also binds a rectangle intersection test, an Attach that
 * takes a MarchEntity, and five properties. Each callback reads slot 1 as the road, forwards to
 * it, returns the number of values pushed, and converts C# exceptions into Lua errors.
 */
using UnityEngine;
using System;
using Syvelio.World.March;

public class Syvelio_World_March_MarchTrackRoadWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Syvelio.World.March.MarchTrackRoad), typeof(System.Object));
		L.RegFunction("InitTrackRoad", InitTrackRoad);
		L.RegFunction("UpdateTrackRoad", UpdateTrackRoad);
		L.RegFunction("Intersect", Intersect);
		L.RegFunction("Attach", Attach);
		L.RegFunction("New", _CreateSyvelio_World_March_MarchTrackRoad);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Start, End, TrackTransform and EntityOwner are registered with a null setter. Only
		// TrackType has a setter, so it is the one property Lua can assign.
		L.RegVar("Start", get_Start, null);
		L.RegVar("End", get_End, null);
		L.RegVar("TrackType", get_TrackType, set_TrackType);
		L.RegVar("TrackTransform", get_TrackTransform, null);
		L.RegVar("EntityOwner", get_EntityOwner, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateSyvelio_World_March_MarchTrackRoad(IntPtr L)
	{
		try
		{
			// Construction happens only with zero arguments. Calling New with any argument raises
			// the error below instead of ignoring the extras. On success the new object is pushed
			// as the single result.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Syvelio.World.March.MarchTrackRoad obj = new Syvelio.World.March.MarchTrackRoad();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Syvelio.World.March.MarchTrackRoad.New");
			}
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitTrackRoad(IntPtr L)
	{
		try
		{
			// Four stack values are required: the road, the start and end positions as Vector3,
			// and a Lua table. The table goes through CheckLuaTable, so a non-table raises an
			// error.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.World.March.MarchTrackRoad));
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			LuaInterface.LuaTable arg2 = LuaInterface.ToLua.CheckLuaTable(L, 4);
			obj.InitTrackRoad(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateTrackRoad(IntPtr L)
	{
		try
		{
			// The arguments are the same as InitTrackRoad, in the same order.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.World.March.MarchTrackRoad));
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			LuaInterface.LuaTable arg2 = LuaInterface.ToLua.CheckLuaTable(L, 4);
			obj.UpdateTrackRoad(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Intersect(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.World.March.MarchTrackRoad));
			// The Rect comes back from CheckObject as object and is unboxed here. A value of
			// another type fails the check and raises a Lua error.
			UnityEngine.Rect arg0 = (UnityEngine.Rect)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Rect));
			bool o = obj.Intersect(arg0);
			// The intersection result is the single value returned to Lua.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Attach(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.World.March.MarchTrackRoad));
			// The entity goes through CheckUnityObject, the Unity-object variant of the check,
			// while the road itself uses CheckObject.
			Syvelio.World.March.MarchEntity arg0 = (Syvelio.World.March.MarchEntity)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(Syvelio.World.March.MarchEntity));
			obj.Attach(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Start(IntPtr L)
	{
		object o = null;

		try
		{
			// If slot 1 is nil, o is null and reading Start throws. The catch then substitutes
			// "attempt to index Start on a nil value". A non-nil value of the wrong type fails the
			// cast and is reported with the exception's own message. End, TrackType,
			// TrackTransform and EntityOwner follow the same pattern.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)o;
			UnityEngine.Vector3 ret = obj.Start;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Start on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_End(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)o;
			UnityEngine.Vector3 ret = obj.End;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index End on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TrackType(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)o;
			// set_TrackType expects a value of this same enum type back in slot 2.
			Syvelio.World.March.MarchTrackRoad.TrackTypeEnum ret = obj.TrackType;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TrackType on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TrackTransform(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)o;
			UnityEngine.Transform ret = obj.TrackTransform;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TrackTransform on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_EntityOwner(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)o;
			Syvelio.World.March.MarchEntity ret = obj.EntityOwner;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index EntityOwner on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_TrackType(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.World.March.MarchTrackRoad obj = (Syvelio.World.March.MarchTrackRoad)o;
			// CheckObject requires slot 2 to hold a TrackTypeEnum. Any other value raises an
			// error, and TrackType keeps its previous value.
			Syvelio.World.March.MarchTrackRoad.TrackTypeEnum arg0 = (Syvelio.World.March.MarchTrackRoad.TrackTypeEnum)LuaInterface.ToLua.CheckObject(L, 2, typeof(Syvelio.World.March.MarchTrackRoad.TrackTypeEnum));
			obj.TrackType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TrackType on a nil value" : e.Message);
		}
	}
}
