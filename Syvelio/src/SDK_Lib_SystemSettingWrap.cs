/*
 * Each function checks the argument count, receiver included, and the argument types before
 * forwarding to SystemSetting, and turns exceptions into Lua errors.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for SystemSetting: saving and reading strings and ints in the player prefs.
/// </summary>
public class SDK_Lib_SystemSettingWrap
{
    public static void Register(LuaState L)
    {
        // The methods are exposed under their C# names, and __tostring covers printing the object.
        L.BeginClass(typeof(SDK.Lib.SystemSetting), typeof(System.Object), null);
        L.RegFunction("setString", new LuaCSFunction(setString));
        L.RegFunction("getString", new LuaCSFunction(getString));
        L.RegFunction("SavaPlayerPrefsInt", new LuaCSFunction(SavaPlayerPrefsInt));
        L.RegFunction("GetPlayerPrefsInt", new LuaCSFunction(GetPlayerPrefsInt));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int setString(IntPtr L)
    {
        try
        {
            // Three slots: receiver, key and value, with both strings required.
            ToLua.CheckArgsCount(L, 3);
            SDK.Lib.SystemSetting obj = (SDK.Lib.SystemSetting)ToLua.CheckObject(L, 1, typeof(SDK.Lib.SystemSetting));
            string arg0 = ToLua.CheckString(L, 2);
            string arg1 = ToLua.CheckString(L, 3);
            obj.setString(arg0, arg1);
            return 0;
        }
        catch (Exception e)
        {
            // Any exception becomes a Lua error raised through toluaL_exception.
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getString(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            SDK.Lib.SystemSetting obj = (SDK.Lib.SystemSetting)ToLua.CheckObject(L, 1, typeof(SDK.Lib.SystemSetting));
            string arg0 = ToLua.CheckString(L, 2);
            string o = obj.getString(arg0);
            // The string from getString is pushed back as the single Lua result.
            LuaDLL.lua_pushstring(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SavaPlayerPrefsInt(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 3);
            SDK.Lib.SystemSetting obj = (SDK.Lib.SystemSetting)ToLua.CheckObject(L, 1, typeof(SDK.Lib.SystemSetting));
            string arg0 = ToLua.CheckString(L, 2);
            // The Lua number is cast to int, which drops any fraction, so 3.7 is stored as 3.
            int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
            obj.SavaPlayerPrefsInt(arg0, arg1);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetPlayerPrefsInt(IntPtr L)
    {
        try
        {
            // Three slots: receiver, key, and the integer passed as the second argument to
            // GetPlayerPrefsInt.
            ToLua.CheckArgsCount(L, 3);
            SDK.Lib.SystemSetting obj = (SDK.Lib.SystemSetting)ToLua.CheckObject(L, 1, typeof(SDK.Lib.SystemSetting));
            string arg0 = ToLua.CheckString(L, 2);
            // Truncated the same way as in SavaPlayerPrefsInt, so 2.9 is passed as 2.
            int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
            int o = obj.GetPlayerPrefsInt(arg0, arg1);
            // Pushed as a Lua integer, which is the one value this function returns.
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
