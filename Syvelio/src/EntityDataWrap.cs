/*
 * Exposes EntityData to Lua scripts through ToLua. Register declares the class on a LuaState and
 * maps each Lua-visible method name to a static callback and each field or property name to a
 * getter and setter pair. Every callback reads its arguments from the Lua stack, checks them,
 * forwards the call to the EntityData instance, pushes any result, and returns how many values it
 * left for Lua. Exceptions inside a callback are caught and turned into Lua errors by
 * toluaL_exception, so C# failures reach the calling script as Lua errors. Scripts can only use
 * EntityData.New or these members after Register has run on their state.
 */
using System;
using LuaInterface;
using UnityEngine;

public class EntityDataWrap
{
	/// <summary>
	/// The calls must stay between BeginClass and EndClass, which bracket one class definition with
	/// object as its base. The quoted strings are the names scripts use, so renaming one changes
	/// the script API even though no C# code changes.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(EntityData), typeof(object));
		L.RegFunction("updateInfo", updateInfo);
		L.RegFunction("Invalidate", Invalidate);
		L.RegFunction("update", update);
		L.RegFunction("setPos", setPos);
		L.RegFunction("SetWorldPos", SetWorldPos);
		L.RegFunction("setPath", setPath);
		L.RegFunction("getIdentity", getIdentity);
		L.RegFunction("Attach", Attach);
		L.RegFunction("Detach", Detach);
		L.RegFunction("UpdateMapEntity", UpdateMapEntity);
		// "New" is the Lua-side constructor. __tostring routes tostring(entity) to ToLua's generic
		// op_ToString.
		L.RegFunction("New", _CreateEntityData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("id", get_id, set_id);
		L.RegVar("areaID", get_areaID, set_areaID);
		L.RegVar("pos", get_pos, set_pos);
		L.RegVar("truthPos", get_truthPos, set_truthPos);
		L.RegVar("landCoord", get_landCoord, set_landCoord);
		L.RegVar("type", get_type, set_type);
		L.RegVar("dataTable", get_dataTable, set_dataTable);
		L.RegVar("mEntityPath", get_mEntityPath, set_mEntityPath);
		L.RegVar("mWorldPos", get_mWorldPos, set_mWorldPos);
		L.RegVar("mCellPos", get_mCellPos, set_mCellPos);
		// These four are registered with a null setter, so Lua gets a getter only and no
		// assignment handler exists for EntityType, ID, MiniCoord or Invalid.
		L.RegVar("EntityType", get_EntityType, null);
		L.RegVar("ID", get_ID, null);
		L.RegVar("MiniCoord", get_MiniCoord, null);
		L.RegVar("Invalid", get_Invalid, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks a static method that native Lua code calls back into, which
	/// ahead-of-time compiled platforms need in order to marshal the call. Every callback below
	/// carries it for that reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateEntityData(IntPtr L)
	{
		try
		{
			// lua_gettop is the number of arguments passed. Only the one-argument form, a Lua
			// table, is accepted: EntityData.New(t) gives count 1 and builds the object, while
			// New() or New(t, x) falls through to the error.
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				LuaTable dataTable = ToLua.CheckLuaTable(L, 1);
				EntityData obj = new EntityData(dataTable);
				ToLua.PushObject(L, obj);
				return 1;
			}
			// luaL_throw raises a Lua error. Its return value is passed back only to satisfy the
			// int signature.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: EntityData.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int updateInfo(IntPtr L)
	{
		try
		{
			// The count includes the receiver. A colon call such as e:updateInfo(t) puts e at
			// index 1 and t at index 2, for a total of 2. Calling with a dot and no receiver fails
			// this check.
			ToLua.CheckArgsCount(L, 2);
			// CheckObject raises a Lua error if index 1 is not an EntityData, so the cast does not
			// fail on a wrong type.
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			LuaTable dataTable = ToLua.CheckLuaTable(L, 2);
			entityData.updateInfo(dataTable);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Invalidate(IntPtr L)
	{
		try
		{
			// Invalidate takes only the receiver and returns nothing to Lua.
			ToLua.CheckArgsCount(L, 1);
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			entityData.Invalidate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			// The table argument is passed through as a LuaTable reference; update receives the
			// Lua-side table, not a snapshot of it.
			LuaTable nodeData = ToLua.CheckLuaTable(L, 2);
			entityData.update(nodeData);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setPos(IntPtr L)
	{
		try
		{
			// setPos takes no arguments besides the receiver. It returns 0 because nothing is
			// pushed.
			ToLua.CheckArgsCount(L, 1);
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			entityData.setPos();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetWorldPos(IntPtr L)
	{
		try
		{
			// SetWorldPos needs exactly three stack values: receiver, position and flag.
			ToLua.CheckArgsCount(L, 3);
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			// ToVector3 reads the value at index 2 as a Vector3. luaL_checkboolean then requires a
			// boolean at index 3.
			Vector3 pos = ToLua.ToVector3(L, 2);
			bool applyRange = LuaDLL.luaL_checkboolean(L, 3);
			entityData.SetWorldPos(pos, applyRange);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setPath(IntPtr L)
	{
		try
		{
			// setPath takes only the receiver; like setPos it returns nothing to Lua.
			ToLua.CheckArgsCount(L, 1);
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			entityData.setPath();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getIdentity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			// The uint result is pushed as a Lua number. A double represents every uint exactly,
			// so no identity value loses precision.
			uint v = entityData.getIdentity();
			LuaDLL.lua_pushnumber(L, v);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Attach(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			// Attach and Detach are each forwarded with only the receiver. The wrapper itself
			// tracks no attached state.
			entityData.Attach();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Detach(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			entityData.Detach();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateMapEntity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			EntityData entityData = (EntityData)ToLua.CheckObject(L, 1, typeof(EntityData));
			// UpdateMapEntity takes only the receiver and pushes no result.
			entityData.UpdateMapEntity();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_id(IntPtr L)
	{
		// obj is declared outside the try so the catch can tell what failed. If ToObject yields
		// null, the cast succeeds and the field access throws, and the catch then reports "attempt
		// to index id on a nil value" instead of the raw exception text.
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			uint id = entityData.id;
			// The uint field is pushed as a Lua number, matching how getIdentity returns its
			// value.
			LuaDLL.lua_pushnumber(L, id);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_areaID(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			int areaID = entityData.areaID;
			// areaID is an int, so it is pushed with lua_pushinteger rather than lua_pushnumber.
			LuaDLL.lua_pushinteger(L, areaID);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index areaID on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_pos(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			Vector3 pos = entityData.pos;
			// ToLua.Push converts the Vector3 into ToLua's Lua-side vector value.
			ToLua.Push(L, pos);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index pos on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_truthPos(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			Vector3 truthPos = entityData.truthPos;
			ToLua.Push(L, truthPos);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index truthPos on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_landCoord(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			CPoint landCoord = entityData.landCoord;
			// CPoint is pushed with PushValue, the same call the MiniCoord getter uses.
			ToLua.PushValue(L, landCoord);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index landCoord on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_type(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			WorldEntityType type = entityData.type;
			ToLua.Push(L, type);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index type on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_dataTable(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			LuaTable dataTable = entityData.dataTable;
			// Returns the stored LuaTable, so a script reads back the same table it last assigned
			// or passed to New.
			ToLua.Push(L, dataTable);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index dataTable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mEntityPath(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			string mEntityPath = entityData.mEntityPath;
			// lua_pushstring sends the path string to Lua.
			LuaDLL.lua_pushstring(L, mEntityPath);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mEntityPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mWorldPos(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			Vector3 mWorldPos = entityData.mWorldPos;
			ToLua.Push(L, mWorldPos);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mWorldPos on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mCellPos(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			Vector3 mCellPos = entityData.mCellPos;
			ToLua.Push(L, mCellPos);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mCellPos on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EntityType(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// EntityType has the same WorldEntityType type as the writable type field, but only a
			// getter is registered for it.
			WorldEntityType entityType = entityData.EntityType;
			ToLua.Push(L, entityType);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EntityType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ID(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// ID is pushed as a number in the same way as the lowercase id field. The two are read
			// from separate members.
			uint iD = entityData.ID;
			LuaDLL.lua_pushnumber(L, iD);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ID on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MiniCoord(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			CPoint miniCoord = entityData.MiniCoord;
			ToLua.PushValue(L, miniCoord);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index MiniCoord on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Invalid(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// Invalid is pushed as a Lua boolean, so scripts can test it directly in an if.
			bool invalid = entityData.Invalid;
			LuaDLL.lua_pushboolean(L, invalid);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index Invalid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_id(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// luaL_checknumber returns a double and raises a Lua error if the argument is not a
			// number. The cast to uint truncates, so 12.7 is stored as 12.
			uint id = (uint)LuaDLL.luaL_checknumber(L, 2);
			entityData.id = id;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_areaID(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// The cast to int truncates toward zero, so -3.9 becomes -3 and 7.5 becomes 7.
			int areaID = (int)LuaDLL.luaL_checknumber(L, 2);
			entityData.areaID = areaID;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index areaID on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_pos(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// The new position is read from index 2. Index 1 is the object being assigned to.
			Vector3 pos = ToLua.ToVector3(L, 2);
			entityData.pos = pos;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index pos on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_truthPos(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			Vector3 truthPos = ToLua.ToVector3(L, 2);
			// truthPos is replaced as a whole Vector3 value, because Vector3 is a struct.
			entityData.truthPos = truthPos;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index truthPos on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_landCoord(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// CheckObject verifies that index 2 holds a CPoint before the cast, so a wrong type
			// raises a Lua error rather than an invalid-cast exception.
			CPoint landCoord = (CPoint)ToLua.CheckObject(L, 2, typeof(CPoint));
			entityData.landCoord = landCoord;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index landCoord on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_type(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// The enum value is checked against WorldEntityType before the cast; a value of
			// another type raises a Lua error.
			WorldEntityType type = (WorldEntityType)ToLua.CheckObject(L, 2, typeof(WorldEntityType));
			entityData.type = type;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index type on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_dataTable(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// CheckLuaTable requires a table at index 2 and stores a reference to it. Later
			// changes to that table in Lua are visible through dataTable.
			LuaTable dataTable = ToLua.CheckLuaTable(L, 2);
			entityData.dataTable = dataTable;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index dataTable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mEntityPath(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// CheckString requires a string argument for the path.
			string mEntityPath = ToLua.CheckString(L, 2);
			entityData.mEntityPath = mEntityPath;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mEntityPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mWorldPos(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// mWorldPos is assigned directly here, bypassing SetWorldPos and its applyRange flag.
			Vector3 mWorldPos = ToLua.ToVector3(L, 2);
			entityData.mWorldPos = mWorldPos;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mWorldPos on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mCellPos(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			EntityData entityData = (EntityData)obj;
			// mCellPos is set from a Vector3 at index 2. No other member is recomputed by this
			// setter.
			Vector3 mCellPos = ToLua.ToVector3(L, 2);
			entityData.mCellPos = mCellPos;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mCellPos on a nil value");
		}
	}
}
