/// <summary>
/// Exposes World.WorldMapThroneFactory, a MonoBehaviour, to Lua through ToLua. Register binds six
/// instance methods plus the __eq and __tostring metamethods. Every method callback checks the
/// argument count and that self is a WorldMapThroneFactory, then calls the C# method. The three
/// getters push the returned GameObject and return 1. The other methods return 0, and any exception
/// becomes a Lua error through toluaL_exception.
/// </summary>
public class World_WorldMapThroneFactoryWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registering UnityEngine.MonoBehaviour as the base lets scripts use members bound for
		// that class on the factory as well.
		L.BeginClass(typeof(World.WorldMapThroneFactory), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("init", new LuaInterface.LuaCSFunction(World_WorldMapThroneFactoryWrap.init));
		L.RegFunction("createThrone", new LuaInterface.LuaCSFunction(World_WorldMapThroneFactoryWrap.createThrone));
		L.RegFunction("getThroneGo", new LuaInterface.LuaCSFunction(World_WorldMapThroneFactoryWrap.getThroneGo));
		L.RegFunction("getThroneParentGo", new LuaInterface.LuaCSFunction(World_WorldMapThroneFactoryWrap.getThroneParentGo));
		L.RegFunction("getThroneTowerGo", new LuaInterface.LuaCSFunction(World_WorldMapThroneFactoryWrap.getThroneTowerGo));
		L.RegFunction("clear", new LuaInterface.LuaCSFunction(World_WorldMapThroneFactoryWrap.clear));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(World_WorldMapThroneFactoryWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int init(System.IntPtr L)
	{
		int result;
		try
		{
			// The count includes self, so one means the method takes no further arguments; a colon
			// call factory:init() satisfies it.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			World.WorldMapThroneFactory worldMapThroneFactory = (World.WorldMapThroneFactory)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapThroneFactory));
			worldMapThroneFactory.init();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createThrone(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			World.WorldMapThroneFactory worldMapThroneFactory = (World.WorldMapThroneFactory)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapThroneFactory));
			// The table at index 2 is passed on as a LuaTable reference, and any non-table value
			// is rejected before createThrone runs.
			LuaInterface.LuaTable info = LuaInterface.ToLua.CheckLuaTable(L, 2);
			worldMapThroneFactory.createThrone(info);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getThroneGo(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			World.WorldMapThroneFactory worldMapThroneFactory = (World.WorldMapThroneFactory)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapThroneFactory));
			// ToLua.Push wraps the returned GameObject as userdata, so the Lua caller receives it
			// as its single result.
			UnityEngine.GameObject o = worldMapThroneFactory.getThroneGo();
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getThroneParentGo(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			World.WorldMapThroneFactory worldMapThroneFactory = (World.WorldMapThroneFactory)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapThroneFactory));
			UnityEngine.GameObject o = worldMapThroneFactory.getThroneParentGo();
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getThroneTowerGo(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			World.WorldMapThroneFactory worldMapThroneFactory = (World.WorldMapThroneFactory)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapThroneFactory));
			// The Lua number is cast to int, which drops any fraction toward zero; for example,
			// 2.9 becomes ID 2.
			int throneTowerMgrID = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.GameObject o = worldMapThroneFactory.getThroneTowerGo(throneTowerMgrID);
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int clear(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			World.WorldMapThroneFactory worldMapThroneFactory = (World.WorldMapThroneFactory)LuaInterface.ToLua.CheckObject(L, 1, typeof(World.WorldMapThroneFactory));
			// clear takes no arguments and returns nothing, so the callback leaves no values on
			// the stack.
			worldMapThroneFactory.clear();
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
			// Both operands are fetched without a type check; a value that is not a
			// UnityEngine.Object makes the cast throw, and the catch reports it as a Lua error.
			UnityEngine.Object @object = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object object2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// UnityEngine.Object's == is used, so a destroyed factory compares equal to nil.
			bool b = @object == object2;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
