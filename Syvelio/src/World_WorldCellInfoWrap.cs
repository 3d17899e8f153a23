/*
 * Exposes World.WorldCellInfo to Lua scripts through the tolua binding layer. Register declares
 * the class, its methods, two numeric constants and its properties on a LuaState, and each private
 * static callback adapts one Lua call to the matching C# member. Every callback follows the Lua
 * C-function convention: read arguments from the stack, call into the C# object, push any result
 * and return how many values were pushed. Exceptions are caught inside each callback and handed to
 * toluaL_exception so they surface as Lua errors. Register must run before Lua code can call New
 * or touch any member listed here.
 */
using System;
using LuaInterface;

public class World_WorldCellInfoWrap
{
	public static void Register(LuaState L)
	{
		// Opens the class table for WorldCellInfo with System.Object as its base; every
		// RegFunction, RegConstant and RegVar below attaches to this table until EndClass closes
		// it, so new entries belong between these two calls.
		L.BeginClass(typeof(World.WorldCellInfo), typeof(System.Object), null);
		L.RegFunction("GetCellCenterWorldPos", new LuaCSFunction(World_WorldCellInfoWrap.GetCellCenterWorldPos));
		L.RegFunction("SetPos", new LuaCSFunction(World_WorldCellInfoWrap.SetPos));
		L.RegFunction("GetSizeVector", new LuaCSFunction(World_WorldCellInfoWrap.GetSizeVector));
		L.RegFunction("SetWorldCellType", new LuaCSFunction(World_WorldCellInfoWrap.SetWorldCellType));
		L.RegFunction("SetSizeAndOffset", new LuaCSFunction(World_WorldCellInfoWrap.SetSizeAndOffset));
		L.RegFunction("BindWorldCellObj", new LuaCSFunction(World_WorldCellInfoWrap.BindWorldCellObj));
		// Lua builds instances through New, which maps to the zero-argument constructor callback
		// below.
		L.RegFunction("New", new LuaCSFunction(World_WorldCellInfoWrap._CreateWorld_WorldCellInfo));
		// __tostring lets Lua's tostring() on an instance go through tolua's shared converter.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// These are literal numbers fixed in the registration, so Lua sees 2.5 and 1.25 whatever
		// the C# class holds at runtime; they have to be kept in step with the class by hand.
		L.RegConstant("CellWidth", 2.5);
		L.RegConstant("CellHeight", 1.25);
		// UnitOffset, WorldPos, DisplayPos and EntityOwner get both a getter and a setter;
		// UnitOffset is a static member of the class, so its accessors ignore any instance.
		L.RegVar("UnitOffset", new LuaCSFunction(World_WorldCellInfoWrap.get_UnitOffset), new LuaCSFunction(World_WorldCellInfoWrap.set_UnitOffset));
		L.RegVar("WorldPos", new LuaCSFunction(World_WorldCellInfoWrap.get_WorldPos), new LuaCSFunction(World_WorldCellInfoWrap.set_WorldPos));
		// CellPos, Size and CellType register a null setter, so Lua can read them but has no
		// assignment path through this binding.
		L.RegVar("CellPos", new LuaCSFunction(World_WorldCellInfoWrap.get_CellPos), null);
		L.RegVar("DisplayPos", new LuaCSFunction(World_WorldCellInfoWrap.get_DisplayPos), new LuaCSFunction(World_WorldCellInfoWrap.set_DisplayPos));
		L.RegVar("Size", new LuaCSFunction(World_WorldCellInfoWrap.get_Size), null);
		L.RegVar("CellType", new LuaCSFunction(World_WorldCellInfoWrap.get_CellType), null);
		L.RegVar("EntityOwner", new LuaCSFunction(World_WorldCellInfoWrap.get_EntityOwner), new LuaCSFunction(World_WorldCellInfoWrap.set_EntityOwner));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateWorld_WorldCellInfo(IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// Only the parameterless form is supported: New() creates and pushes one instance,
			// while New(x) or any call with arguments raises the invalid-arguments error.
			if (count == 0)
			{
				World.WorldCellInfo o = new World.WorldCellInfo();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: World.WorldCellInfo.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetCellCenterWorldPos(IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount rejects calls with the wrong argument count; the single expected
			// argument is the instance itself, as passed by Lua's colon syntax,
			// cell:GetCellCenterWorldPos().
			ToLua.CheckArgsCount(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)ToLua.CheckObject(L, 1, typeof(World.WorldCellInfo));
			UnityEngine.Vector3 cellCenterWorldPos = worldCellInfo.GetCellCenterWorldPos();
			ToLua.Push(L, cellCenterWorldPos);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetPos(IntPtr L)
	{
		int result;
		try
		{
			// Three stack slots are expected: the instance, a Vector3 position at index 2 and a
			// boolean at index 3; returning 0 tells Lua nothing was pushed.
			ToLua.CheckArgsCount(L, 3);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)ToLua.CheckObject(L, 1, typeof(World.WorldCellInfo));
			UnityEngine.Vector3 pos = ToLua.ToVector3(L, 2);
			// Slot 3 is read through a checked boolean call, so callers pass the move flag
			// explicitly, as in cell:SetPos(pos, true).
			bool isMove = LuaDLL.luaL_checkboolean(L, 3);
			worldCellInfo.SetPos(pos, isMove);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSizeVector(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)ToLua.CheckObject(L, 1, typeof(World.WorldCellInfo));
			UnityEngine.Vector3 sizeVector = worldCellInfo.GetSizeVector();
			ToLua.Push(L, sizeVector);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetWorldCellType(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)ToLua.CheckObject(L, 1, typeof(World.WorldCellInfo));
			// The enum argument arrives as a boxed tolua object, such as WorldCellType.Castle from
			// the registered enum table, and is type-checked before the cast.
			World.WorldCellInfo.WorldCellType cellType = (World.WorldCellInfo.WorldCellType)ToLua.CheckObject(L, 2, typeof(World.WorldCellInfo.WorldCellType));
			worldCellInfo.SetWorldCellType(cellType);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSizeAndOffset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)ToLua.CheckObject(L, 1, typeof(World.WorldCellInfo));
			// luaL_checknumber requires a number in slot 2, which is narrowed from Lua's double to
			// float before being passed along with the base size vector.
			float scale = (float)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 baseSize = ToLua.ToVector3(L, 3);
			worldCellInfo.SetSizeAndOffset(scale, baseSize);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BindWorldCellObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)ToLua.CheckObject(L, 1, typeof(World.WorldCellInfo));
			worldCellInfo.BindWorldCellObj();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UnitOffset(IntPtr L)
	{
		int result;
		try
		{
			// No stack argument is read because UnitOffset is static; the same value comes back
			// whichever object or table the access is made through.
			ToLua.Push(L, World.WorldCellInfo.UnitOffset);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_WorldPos(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject is not type-checked here; a nil receiver yields null, the cast still
			// passes, and the member access then throws, which the catch below turns into a
			// readable message.
			obj = ToLua.ToObject(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)obj;
			UnityEngine.Vector3 worldPos = worldCellInfo.WorldPos;
			ToLua.Push(L, worldPos);
			result = 1;
		}
		catch (Exception e)
		{
			// When obj is null the error names the property and says it was indexed on nil;
			// otherwise the exception's own message is passed through. Every instance property
			// accessor below repeats this pattern.
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index WorldPos on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CellPos(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)obj;
			UnityEngine.Vector3 cellPos = worldCellInfo.CellPos;
			ToLua.Push(L, cellPos);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index CellPos on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DisplayPos(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)obj;
			UnityEngine.Vector3 displayPos = worldCellInfo.DisplayPos;
			ToLua.Push(L, displayPos);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index DisplayPos on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Size(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)obj;
			float size = worldCellInfo.Size;
			// Size is a float, so it goes onto the stack as a plain Lua number, whereas the vector
			// properties above go through ToLua.Push.
			LuaDLL.lua_pushnumber(L, size);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index Size on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CellType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)obj;
			World.WorldCellInfo.WorldCellType cellType = worldCellInfo.CellType;
			// The enum value is pushed as a tolua object, the same form SetWorldCellType checks
			// for when it is passed back.
			ToLua.Push(L, cellType);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index CellType on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EntityOwner(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)obj;
			WorldMapEntity entityOwner = worldCellInfo.EntityOwner;
			ToLua.Push(L, entityOwner);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EntityOwner on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UnitOffset(IntPtr L)
	{
		int result;
		try
		{
			// Index 2 holds the assigned value, since tolua passes the indexed target first and
			// the new value second.
			UnityEngine.Vector3 unitOffset = ToLua.ToVector3(L, 2);
			World.WorldCellInfo.UnitOffset = unitOffset;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_WorldPos(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)obj;
			UnityEngine.Vector3 worldPos = ToLua.ToVector3(L, 2);
			worldCellInfo.WorldPos = worldPos;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index WorldPos on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_DisplayPos(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)obj;
			UnityEngine.Vector3 displayPos = ToLua.ToVector3(L, 2);
			worldCellInfo.DisplayPos = displayPos;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index DisplayPos on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EntityOwner(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			World.WorldCellInfo worldCellInfo = (World.WorldCellInfo)obj;
			// Unlike the Vector3 setters, this setter checks that the owner is a WorldMapEntity
			// Unity object before assigning it.
			WorldMapEntity entityOwner = (WorldMapEntity)((object)ToLua.CheckUnityObject(L, 2, typeof(WorldMapEntity)));
			worldCellInfo.EntityOwner = entityOwner;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EntityOwner on a nil value");
		}
		return result;
	}
}
