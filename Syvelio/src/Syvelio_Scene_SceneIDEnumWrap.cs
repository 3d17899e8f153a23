/*
 * Exposes the scene ID enum to Lua as read-only named values (World, Home, Attack) plus IntToEnum,
 * which turns a number into an enum value.
 */
using System;
using LuaInterface;

public class Syvelio_Scene_SceneIDEnumWrap
{
	public Syvelio_Scene_SceneIDEnumWrap()
	{
	}

	public static void Register(LuaState L)
	{
        L.BeginEnum(typeof(Syvelio.Scene.SceneIDEnum));
        L.RegVar("World", new LuaCSFunction(get_World), null);
        L.RegVar("Home", new LuaCSFunction(get_Home), null);
        L.RegVar("Attack", new LuaCSFunction(get_Attack), null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_World(IntPtr L)
    {
        ToLua.Push(L, Syvelio.Scene.SceneIDEnum.World);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Home(IntPtr L)
    {
        ToLua.Push(L, Syvelio.Scene.SceneIDEnum.Home);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Attack(IntPtr L)
    {
        ToLua.Push(L, Syvelio.Scene.SceneIDEnum.Attack);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // lua_tonumber does no check, so a non-numeric argument gives 0, and the cast drops any
        // fraction.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        // The enum cast does not validate, so a number outside the named members is returned as an
        // unnamed value rather than raising an error.
        Syvelio.Scene.SceneIDEnum o = (Syvelio.Scene.SceneIDEnum)arg0;
        ToLua.Push(L, o);
        return 1;
    }
}
