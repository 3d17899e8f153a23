/*
 * Registers LocalSystemSaveData with the Lua state as a class whose methods Lua calls on the
 * Instance object. Each of the five method wrappers therefore reads the object from stack slot 1
 * and its arguments from slot 2 on. Each wrapper checks the argument count, converts the slots,
 * calls the method and returns how many results it pushed, and any .NET exception becomes a Lua
 * error. Register has to run before Lua scripts use the class.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes LocalSystemSaveData to Lua: the shared Instance and its save, read, remove and file
/// calls, each taking the store type (SavaOptType) as a number.
/// </summary>
public class Syvelio_Common_LocalSystemSaveDataWrap
{
    public static void Register(LuaState L)
    {
        // Opens the class table with System.Object as base, and the functions and the getter below
        // go into it until EndClass.
        L.BeginClass(typeof(Syvelio.Common.LocalSystemSaveData), typeof(System.Object), null);
        L.RegFunction("SavaData", new LuaCSFunction(SavaData));
        L.RegFunction("GetData", new LuaCSFunction(GetData));
        L.RegFunction("RemoveData", new LuaCSFunction(RemoveData));
        L.RegFunction("SavaFileToLocal", new LuaCSFunction(SavaFileToLocal));
        L.RegFunction("DeleteFileToLocal", new LuaCSFunction(DeleteFileToLocal));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // Instance is read-only from Lua, because the null setter leaves nothing to call on
        // assignment.
        L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SavaData(IntPtr L)
    {
        try
        {
            // Four slots: the object, the store type, and two strings.
            ToLua.CheckArgsCount(L, 4);
            // Slot 1 must hold a LocalSystemSaveData, so Lua calls this as Instance:SavaData(...).
            // A dot call without the object fails the count check first.
            Syvelio.Common.LocalSystemSaveData self = (Syvelio.Common.LocalSystemSaveData)ToLua.CheckObject(L, 1, typeof(Syvelio.Common.LocalSystemSaveData));
            // The store type arrives as a Lua number truncated to int, so 1.9 becomes 1.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            string arg1 = ToLua.CheckString(L, 3);
            string arg2 = ToLua.CheckString(L, 4);
            self.SavaData(arg0, arg1, arg2);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetData(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 3);
            Syvelio.Common.LocalSystemSaveData self = (Syvelio.Common.LocalSystemSaveData)ToLua.CheckObject(L, 1, typeof(Syvelio.Common.LocalSystemSaveData));
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            string arg1 = ToLua.CheckString(L, 3);
            string o = self.GetData(arg0, arg1);
            // The string from GetData is pushed as the one result.
            LuaDLL.lua_pushstring(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveData(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 3);
            Syvelio.Common.LocalSystemSaveData self = (Syvelio.Common.LocalSystemSaveData)ToLua.CheckObject(L, 1, typeof(Syvelio.Common.LocalSystemSaveData));
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            string arg1 = ToLua.CheckString(L, 3);
            bool o = self.RemoveData(arg0, arg1);
            // RemoveData's bool result goes back to Lua as a boolean.
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SavaFileToLocal(IntPtr L)
    {
        try
        {
            // Two slots only: the object and the store type.
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Common.LocalSystemSaveData self = (Syvelio.Common.LocalSystemSaveData)ToLua.CheckObject(L, 1, typeof(Syvelio.Common.LocalSystemSaveData));
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            self.SavaFileToLocal(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int DeleteFileToLocal(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Common.LocalSystemSaveData self = (Syvelio.Common.LocalSystemSaveData)ToLua.CheckObject(L, 1, typeof(Syvelio.Common.LocalSystemSaveData));
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            self.DeleteFileToLocal(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Instance(IntPtr L)
    {
        try
        {
            // PushObject hands Lua the shared instance, and this getter reads nothing from the
            // stack.
            ToLua.PushObject(L, Syvelio.Common.LocalSystemSaveData.Instance);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
