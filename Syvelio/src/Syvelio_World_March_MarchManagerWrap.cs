/*
 * Registers MarchManager with the Lua state with one method and a read-only Instance getter.
 * UpdateMarch reads the manager from slot 1, a string from slot 2 and a Lua table from slot 3,
 * then calls the manager and returns nothing to Lua.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes MarchManager to Lua: the shared Instance and UpdateMarch, which hands a march's new
/// row (a Lua table) to its march on the map.
/// </summary>
public class Syvelio_World_March_MarchManagerWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(Syvelio.World.March.MarchManager), typeof(System.Object), null);
        L.RegFunction("UpdateMarch", new LuaCSFunction(UpdateMarch));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int UpdateMarch(IntPtr L)
    {
        try
        {
            // Lua must call Instance:UpdateMarch(text, table) so that the manager sits in slot 1,
            // and a dot call without the object fails this count check.
            ToLua.CheckArgsCount(L, 3);
            Syvelio.World.March.MarchManager self = (Syvelio.World.March.MarchManager)ToLua.CheckObject(L, 1, typeof(Syvelio.World.March.MarchManager));
            string arg0 = ToLua.CheckString(L, 2);
            // The table is passed on as a LuaTable reference rather than converted field by field.
            LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
            self.UpdateMarch(arg0, arg1);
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
            // PushObject hands Lua the shared manager, and this getter reads nothing from the
            // stack.
            ToLua.PushObject(L, Syvelio.World.March.MarchManager.Instance);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
