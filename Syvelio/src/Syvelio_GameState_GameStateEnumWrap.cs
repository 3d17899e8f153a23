/// <summary>
/// Exposes the GameStateEnum values to Lua as read-only names on an enum table, plus IntToEnum to
/// turn a Lua number back into the enum. Register opens the table with BeginEnum, binds each name
/// to a getter that pushes its constant, and closes it with EndEnum. Each getter takes no arguments
/// and returns one value; none of these callbacks wrap their work in try/catch.
/// </summary>
public class Syvelio_GameState_GameStateEnumWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginEnum must precede the RegVar and RegFunction calls and EndEnum follow them, so
		// every name is attached to this enum's table.
		L.BeginEnum(typeof(Syvelio.GameState.GameStateEnum));
		// Every RegVar here passes a null setter, so Lua scripts can read these names but not
		// assign them.
		L.RegVar("PluginInit", get_PluginInit, null);
		L.RegVar("AssetBundleInit", get_AssetBundleInit, null);
		L.RegVar("BasicManagerInit", get_BasicManagerInit, null);
		L.RegVar("GameEntryInit", get_GameEntryInit, null);
		L.RegVar("CheckUpdate", get_CheckUpdate, null);
		L.RegVar("PreloadResource", get_PreloadResource, null);
		L.RegVar("ManagerInit", get_ManagerInit, null);
		L.RegVar("Login", get_Login, null);
		L.RegVar("GameWorld", get_GameWorld, null);
		L.RegVar("ManagerClear", get_ManagerClear, null);
		L.RegVar("QuitGame", get_QuitGame, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_PluginInit(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.PluginInit);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AssetBundleInit(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.AssetBundleInit);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_BasicManagerInit(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.BasicManagerInit);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_GameEntryInit(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.GameEntryInit);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CheckUpdate(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.CheckUpdate);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_PreloadResource(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.PreloadResource);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ManagerInit(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.ManagerInit);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Login(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.Login);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_GameWorld(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.GameWorld);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ManagerClear(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.ManagerClear);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_QuitGame(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, Syvelio.GameState.GameStateEnum.QuitGame);
		return 1;
	}

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber does not check the argument type; in standard Lua a non-number reads as 0,
		// and the int cast cuts a fraction, so 3.7 becomes 3.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		// A C# enum cast accepts any int, so a number matching no declared member, such as 999,
		// still yields an enum value without a name.
		Syvelio.GameState.GameStateEnum o = (Syvelio.GameState.GameStateEnum)arg0;
		LuaInterface.ToLua.Push(L, o);
		return 1;
	}
}
