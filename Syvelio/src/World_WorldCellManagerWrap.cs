/*
 * Exposes the World.WorldCellManager component to Lua scripts through the ToLua binding library.
 * Register declares the class to a LuaState and maps each Lua-side name to one of the static
 * callbacks here. Each callback reads its arguments from the Lua stack, calls the matching
 * WorldCellManager member and pushes any result back. It returns how many values it left on the
 * stack. A C# exception inside a callback is caught and passed to toluaL_exception, so it reaches
 * the script as a Lua error instead of crossing the native boundary. Instance members expect the
 * manager itself at stack slot 1, and the static ones take no receiver.
 */
using System;
using LuaInterface;
using UnityEngine;
using World;

public class World_WorldCellManagerWrap
{
	public World_WorldCellManagerWrap()
	{
	}

	/// <summary>
	/// BeginClass and EndClass bracket every RegFunction and RegVar call, so each name lands in the
	/// WorldCellManager class table, with MonoBehaviour given as its base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(World.WorldCellManager), typeof(UnityEngine.MonoBehaviour), null);
		// The first three names wrap static members, so Lua calls them with a dot and passes no
		// manager object.
		L.RegFunction("HasInstance", new LuaCSFunction(World_WorldCellManagerWrap.HasInstance));
		L.RegFunction("WorldPosToCellPos", new LuaCSFunction(World_WorldCellManagerWrap.WorldPosToCellPos));
		L.RegFunction("CellPosToWorldPos", new LuaCSFunction(World_WorldCellManagerWrap.CellPosToWorldPos));
		L.RegFunction("CreateWorldEmptyCellInfo", new LuaCSFunction(World_WorldCellManagerWrap.CreateWorldEmptyCellInfo));
		L.RegFunction("Init", new LuaCSFunction(World_WorldCellManagerWrap.Init));
		L.RegFunction("UnInit", new LuaCSFunction(World_WorldCellManagerWrap.UnInit));
		L.RegFunction("CreateCellObj", new LuaCSFunction(World_WorldCellManagerWrap.CreateCellObj));
		L.RegFunction("InitLua", new LuaCSFunction(World_WorldCellManagerWrap.InitLua));
		L.RegFunction("ToggleSelectState", new LuaCSFunction(World_WorldCellManagerWrap.ToggleSelectState));
		L.RegFunction("BindCellInfo", new LuaCSFunction(World_WorldCellManagerWrap.BindCellInfo));
		L.RegFunction("Update", new LuaCSFunction(World_WorldCellManagerWrap.Update));
		L.RegFunction("ShowCellObj", new LuaCSFunction(World_WorldCellManagerWrap.ShowCellObj));
		// Binding __eq makes Lua's == on two managers run Unity's overloaded object equality
		// rather than compare raw userdata.
		L.RegFunction("__eq", new LuaCSFunction(World_WorldCellManagerWrap.op_Equality));
		// __tostring is handled by ToLua's shared helper, so no conversion code lives in this
		// class.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter with a setter. A null setter, as for Instance and
		// IsCurrentCellVisible, leaves that field read-only from Lua.
		L.RegVar("ShowCellPos", new LuaCSFunction(World_WorldCellManagerWrap.get_ShowCellPos), new LuaCSFunction(World_WorldCellManagerWrap.set_ShowCellPos));
		L.RegVar("ShowCellType", new LuaCSFunction(World_WorldCellManagerWrap.get_ShowCellType), new LuaCSFunction(World_WorldCellManagerWrap.set_ShowCellType));
		L.RegVar("Instance", new LuaCSFunction(World_WorldCellManagerWrap.get_Instance), null);
		L.RegVar("CurrentCellInfo", new LuaCSFunction(World_WorldCellManagerWrap.get_CurrentCellInfo), new LuaCSFunction(World_WorldCellManagerWrap.set_CurrentCellInfo));
		L.RegVar("EmptyCell", new LuaCSFunction(World_WorldCellManagerWrap.get_EmptyCell), new LuaCSFunction(World_WorldCellManagerWrap.set_EmptyCell));
		L.RegVar("ObstacleCell", new LuaCSFunction(World_WorldCellManagerWrap.get_ObstacleCell), new LuaCSFunction(World_WorldCellManagerWrap.set_ObstacleCell));
		L.RegVar("IsCurrentCellVisible", new LuaCSFunction(World_WorldCellManagerWrap.get_IsCurrentCellVisible), null);
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets AOT builds such as IL2CPP hand this static method to
	/// native Lua as a function pointer, and every callback here carries it. It returns 1 for the
	/// single boolean pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HasInstance(IntPtr L)
	{
		int result;
		try
		{
			// Zero arguments are expected, so a call that passes any argument fails the count
			// check and becomes a Lua error.
			ToLua.CheckArgsCount(L, 0);
			bool b = WorldCellManager.HasInstance();
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			// The value from toluaL_exception is returned unchanged as this callback's result, and
			// every catch block below follows the same rule.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Reads a world-space Vector3 from slot 1 with ToVector3, converts it through the static
	/// manager method and pushes the result as a Lua Vector3. One value goes in and one comes out.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WorldPosToCellPos(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Vector3 vPos = ToLua.ToVector3(L, 1);
			Vector3 d = WorldCellManager.WorldPosToCellPos(vPos);
			ToLua.Push(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Converts in the opposite direction from WorldPosToCellPos, with the same one-in, one-out
	/// stack shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CellPosToWorldPos(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Vector3 vCellPos = ToLua.ToVector3(L, 1);
			Vector3 d = WorldCellManager.CellPosToWorldPos(vCellPos);
			ToLua.Push(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Sets the instance-method pattern shared down to ShowCellObj. The argument count includes
	/// self at slot 1, CheckObject rejects anything that is not a WorldCellManager, and the
	/// callback returns 0 because it pushes nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateWorldEmptyCellInfo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)ToLua.CheckObject(L, 1, typeof(WorldCellManager));
			worldCellManager.CreateWorldEmptyCellInfo();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards to Init on the receiver. This wrapper enforces no ordering between Init, InitLua
	/// and UnInit.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)ToLua.CheckObject(L, 1, typeof(WorldCellManager));
			worldCellManager.Init();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnInit(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)ToLua.CheckObject(L, 1, typeof(WorldCellManager));
			worldCellManager.UnInit();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateCellObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)ToLua.CheckObject(L, 1, typeof(WorldCellManager));
			worldCellManager.CreateCellObj();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitLua(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)ToLua.CheckObject(L, 1, typeof(WorldCellManager));
			worldCellManager.InitLua();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Expects two stack slots, self and a boolean. luaL_checkboolean validates slot 2 before the
	/// manager is called.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToggleSelectState(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldCellManager worldCellManager = (WorldCellManager)ToLua.CheckObject(L, 1, typeof(WorldCellManager));
			bool bShow = LuaDLL.luaL_checkboolean(L, 2);
			worldCellManager.ToggleSelectState(bShow);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Both the manager and the WorldCellInfo are type-checked before the call, so a wrong second
	/// argument fails without the manager being touched.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BindCellInfo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldCellManager worldCellManager = (WorldCellManager)ToLua.CheckObject(L, 1, typeof(WorldCellManager));
			WorldCellInfo cellInfo = (WorldCellInfo)ToLua.CheckObject(L, 2, typeof(WorldCellInfo));
			worldCellManager.BindCellInfo(cellInfo);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Lets Lua invoke the manager's Update method explicitly, using the same self-only pattern as
	/// Init.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)ToLua.CheckObject(L, 1, typeof(WorldCellManager));
			worldCellManager.Update();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Expects three slots in order: self, bShow and bGuildCanUse. For example,
	/// manager:ShowCellObj(true, false) puts true in slot 2 and false in slot 3, and these become
	/// the two arguments of the C# call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowCellObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			WorldCellManager worldCellManager = (WorldCellManager)ToLua.CheckObject(L, 1, typeof(WorldCellManager));
			bool bShow = LuaDLL.luaL_checkboolean(L, 2);
			bool bGuildCanUse = LuaDLL.luaL_checkboolean(L, 3);
			worldCellManager.ShowCellObj(bShow, bGuildCanUse);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// ToObject does no type check, so a non-Unity value in either slot fails at the cast and
	/// becomes a Lua error. Unity's == operator also treats a destroyed object as equal to null, so
	/// a destroyed manager compares equal to nil.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Sets the getter pattern used by every instance field below. obj stays null until ToObject
	/// returns, which lets the catch tell a nil receiver apart from other failures. With a nil
	/// receiver the cast yields null and the property access throws, and only that case is reported
	/// as "attempt to index ShowCellPos on a nil value". A non-null receiver of the wrong type
	/// instead fails at the cast and keeps the exception's own message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ShowCellPos(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			Vector3 showCellPos = worldCellManager.ShowCellPos;
			ToLua.Push(L, showCellPos);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ShowCellPos on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ShowCellType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			WorldCellInfo.WorldCellType showCellType = worldCellManager.ShowCellType;
			ToLua.Push(L, showCellType);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ShowCellType on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads no receiver from the stack, so Lua can read Instance from the class table itself.
	/// There is no setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		int result;
		try
		{
			ToLua.Push(L, WorldCellManager.Instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// WorldCellInfo values are pushed with PushObject, while Vector3 and the enum go through typed
	/// Push overloads.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CurrentCellInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			WorldCellInfo currentCellInfo = worldCellManager.CurrentCellInfo;
			ToLua.PushObject(L, currentCellInfo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index CurrentCellInfo on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EmptyCell(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			WorldCellInfo emptyCell = worldCellManager.EmptyCell;
			ToLua.PushObject(L, emptyCell);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EmptyCell on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ObstacleCell(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			WorldCellInfo obstacleCell = worldCellManager.ObstacleCell;
			ToLua.PushObject(L, obstacleCell);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ObstacleCell on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsCurrentCellVisible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			bool isCurrentCellVisible = worldCellManager.IsCurrentCellVisible;
			LuaDLL.lua_pushboolean(L, isCurrentCellVisible);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index IsCurrentCellVisible on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Sets the setter pattern: receiver at slot 1, new value at slot 2, and 0 returned because
	/// nothing is pushed. Unlike the methods, setters run no argument-count check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ShowCellPos(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			Vector3 showCellPos = ToLua.ToVector3(L, 2);
			worldCellManager.ShowCellPos = showCellPos;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ShowCellPos on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ShowCellType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			// The enum arrives boxed through CheckObject, which rejects values of another type
			// before the unboxing cast runs.
			WorldCellInfo.WorldCellType showCellType = (WorldCellInfo.WorldCellType)ToLua.CheckObject(L, 2, typeof(WorldCellInfo.WorldCellType));
			worldCellManager.ShowCellType = showCellType;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ShowCellType on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CurrentCellInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			// Slot 2 is type-checked as WorldCellInfo before it is stored on the manager.
			// EmptyCell and ObstacleCell below use the same check.
			WorldCellInfo currentCellInfo = (WorldCellInfo)ToLua.CheckObject(L, 2, typeof(WorldCellInfo));
			worldCellManager.CurrentCellInfo = currentCellInfo;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index CurrentCellInfo on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EmptyCell(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			WorldCellInfo emptyCell = (WorldCellInfo)ToLua.CheckObject(L, 2, typeof(WorldCellInfo));
			worldCellManager.EmptyCell = emptyCell;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EmptyCell on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ObstacleCell(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldCellManager worldCellManager = (WorldCellManager)obj;
			WorldCellInfo obstacleCell = (WorldCellInfo)ToLua.CheckObject(L, 2, typeof(WorldCellInfo));
			worldCellManager.ObstacleCell = obstacleCell;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ObstacleCell on a nil value");
		}
		return result;
	}
}
