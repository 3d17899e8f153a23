/// <summary>
/// Exposes World.WorldMapStationArmy to Lua through ToLua, with WorldMapEntity registered as its
/// base class. Register binds seven instance methods, the __eq and __tostring metamethods, and five
/// fields as getter/setter pairs. Each callback reads its arguments from the Lua stack by index,
/// with index 1 always holding the object itself. It then calls the matching C# member, pushes any
/// result and returns how many values it pushed. Any exception is caught and handed to
/// toluaL_exception, which turns it into a Lua error instead of letting it cross the native
/// boundary.
/// </summary>
public class World_WorldMapStationArmyWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing WorldMapEntity as the base type makes members registered for that class
		// reachable from Lua on station army objects too; BeginClass and EndClass must bracket
		// every registration for this type.
		L.BeginClass(typeof(World.WorldMapStationArmy), typeof(WorldMapEntity), null);
		L.RegFunction("InitStationArmy", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.InitStationArmy));
		L.RegFunction("initInfo", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.initInfo));
		L.RegFunction("initCellInfo", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.initCellInfo));
		L.RegFunction("createLuaObj", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.createLuaObj));
		L.RegFunction("loalModel", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.loalModel));
		L.RegFunction("setPosition", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.setPosition));
		L.RegFunction("select", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.select));
		// Lua calls __eq when two userdata are compared with ==, so this binding decides equality
		// between station army objects in scripts.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so scripts can both read and assign the field
		// with plain field syntax.
		L.RegVar("owner", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.get_owner), new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.set_owner));
		L.RegVar("worldPos", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.get_worldPos), new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.set_worldPos));
		L.RegVar("uniqueid", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.get_uniqueid), new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.set_uniqueid));
		L.RegVar("attName", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.get_attName), new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.set_attName));
		L.RegVar("m_armyData", new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.get_m_armyData), new LuaInterface.LuaCSFunction(World_WorldMapStationArmyWrap.set_m_armyData));
		L.EndClass();
	}
	/// <summary>
	/// The attribute marks this static method as callable from native code, which ahead-of-time
	/// builds need in order to pass it to the Lua runtime as a C function.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitStationArmy(System.IntPtr L)
	{
		int result;
		try
		{
			// Two arguments means self plus the table, as in a colon call army:InitStationArmy(t);
			// any other count throws and is reported through the catch below.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapStationArmy));
			LuaInterface.LuaTable info = LuaInterface.ToLua.CheckLuaTable(L, 2);
			worldMapStationArmy.InitStationArmy(info);
			// Returning 0 tells Lua that no values were left on the stack as results.
			result = 0;
		}
		catch (System.Exception e)
		{
			// A null message lets toluaL_exception use the exception's own text for the Lua error.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int initInfo(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapStationArmy));
			// CheckObject raises unless argument 2 is a userdata of type EntityData, so a plain
			// Lua table cannot be passed here.
			EntityData data = (EntityData)LuaInterface.ToLua.CheckObject(L, 2, typeof(EntityData));
			worldMapStationArmy.initInfo(data);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int initCellInfo(System.IntPtr L)
	{
		int result;
		try
		{
			// Only self is expected, so a call with any extra argument fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapStationArmy));
			worldMapStationArmy.initCellInfo();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createLuaObj(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapStationArmy));
			worldMapStationArmy.createLuaObj();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int loalModel(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapStationArmy));
			worldMapStationArmy.loalModel();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int setPosition(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapStationArmy));
			// ToVector3 reads the Lua-side vector at index 2 into a Unity Vector3 value.
			UnityEngine.Vector3 pos = LuaInterface.ToLua.ToVector3(L, 2);
			worldMapStationArmy.setPosition(pos);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int select(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapStationArmy));
			// luaL_checkboolean requires a boolean at index 2, so numbers and strings are rejected
			// rather than treated as truthy.
			bool select = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			worldMapStationArmy.select(select);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check; an argument that is not a UnityEngine.Object makes the
			// cast throw, and that is reported as a Lua error.
			UnityEngine.Object @object = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object object2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// The comparison uses UnityEngine.Object's overloaded ==, so a destroyed object
			// compares equal to nil.
			bool b = @object == object2;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			// One boolean was pushed, so one result is returned.
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_owner(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// Unlike the method callbacks, field accessors fetch self without a type check. A nil
			// self leaves obj null, so the member access below throws and the catch picks the "nil
			// value" message.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			uint owner = worldMapStationArmy.owner;
			// Lua numbers are doubles, and every uint fits exactly in a double's 53-bit mantissa,
			// so owner reaches Lua without rounding.
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)owner);
			result = 1;
		}
		catch (System.Exception e)
		{
			// The two cases are told apart by obj. A null obj means self was nil and gets a
			// Lua-style indexing message. Otherwise the exception's own message is used, for
			// example when the object has the wrong type.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index owner on a nil value");
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_worldPos(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			// Vector3 is a struct, so the pushed value is a copy. Changing it in Lua does not move
			// the entity until it is assigned back through set_worldPos.
			UnityEngine.Vector3 v = worldMapStationArmy.worldPos;
			LuaInterface.ToLua.Push(L, v);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index worldPos on a nil value");
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_uniqueid(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			string s = worldMapStationArmy.uniqueid;
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index uniqueid on a nil value");
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_attName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			string s = worldMapStationArmy.attName;
			LuaInterface.LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index attName on a nil value");
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_armyData(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			// The getter pushes whatever LuaTable the field holds; the value pushed for a null
			// field depends on ToLua.Push.
			LuaInterface.LuaTable luaTable = worldMapStationArmy.m_armyData;
			LuaInterface.ToLua.Push(L, luaTable);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_armyData on a nil value");
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_owner(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			// The double from Lua is cast to uint, which drops any fraction toward zero; for
			// example, 3.7 is stored as 3.
			uint owner = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			worldMapStationArmy.owner = owner;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index owner on a nil value");
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_worldPos(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			// Only the copied vector value is stored, so later changes to the Lua-side vector do
			// not affect worldPos.
			UnityEngine.Vector3 worldPos = LuaInterface.ToLua.ToVector3(L, 2);
			worldMapStationArmy.worldPos = worldPos;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index worldPos on a nil value");
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_uniqueid(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			// CheckString raises a Lua error when argument 2 cannot be read as a string, so the
			// field is left unchanged in that case.
			string uniqueid = LuaInterface.ToLua.CheckString(L, 2);
			worldMapStationArmy.uniqueid = uniqueid;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index uniqueid on a nil value");
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_attName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			string attName = LuaInterface.ToLua.CheckString(L, 2);
			worldMapStationArmy.attName = attName;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index attName on a nil value");
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_armyData(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			World.WorldMapStationArmy worldMapStationArmy = (World.WorldMapStationArmy)obj;
			// CheckLuaTable requires a table at index 2 and wraps it as a LuaTable reference held
			// by the C# object.
			LuaInterface.LuaTable m_armyData = LuaInterface.ToLua.CheckLuaTable(L, 2);
			worldMapStationArmy.m_armyData = m_armyData;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_armyData on a nil value");
		}
		return result;
	}
}
