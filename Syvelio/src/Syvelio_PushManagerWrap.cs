using System;
using LuaInterface;

/// <summary>
/// Exposes PushManager's static clientID (the push client id, stored when the SDK sends it) and
/// platformID to Lua, read only.
/// </summary>
public class Syvelio_PushManagerWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(Syvelio.PushManager), typeof(System.Object), null);
        L.RegVar("clientID", new LuaCSFunction(get_clientID), null);
        L.RegVar("platformID", new LuaCSFunction(get_platformID), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_clientID(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushstring(L, Syvelio.PushManager.clientID);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_platformID(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushinteger(L, Syvelio.PushManager.platformID);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
