/*
 * Registers WorldTrackRoadManager with ToLua: five methods, a tostring metamethod and an Instance
 * property. Each callback follows the same pattern. It checks the exact argument count, reads the
 * manager from slot 1 and the other arguments with typed checks, and calls the C# method. It then
 * returns the number of values pushed, and toluaL_exception turns any exception into a Lua error.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for WorldTrackRoadManager: the shared Instance and the march calls Lua makes (add a
/// march or a defeat effect, remove marches by id or owner, focus a march).
/// </summary>
public class WorldTrackRoadManagerWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(WorldTrackRoadManager), typeof(System.Object), null);
        L.RegFunction("AddArmyToWorld", new LuaCSFunction(AddArmyToWorld));
        L.RegFunction("AddArmyFallToWorld", new LuaCSFunction(AddArmyFallToWorld));
        L.RegFunction("RemoveMarchByUniqueID", new LuaCSFunction(RemoveMarchByUniqueID));
        L.RegFunction("RemoveRoadByCharid", new LuaCSFunction(RemoveRoadByCharid));
        L.RegFunction("FocusMarchEntity", new LuaCSFunction(FocusMarchEntity));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // A getter and no setter are given, so Instance is read-only from Lua.
        L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddArmyToWorld(IntPtr L)
    {
        try
        {
            // Four slots are expected: the manager, a Lua table, a number and a boolean.
            ToLua.CheckArgsCount(L, 4);
            WorldTrackRoadManager obj = (WorldTrackRoadManager)ToLua.CheckObject(L, 1, typeof(WorldTrackRoadManager));
            LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
            // The Lua number is cast to int, which truncates toward zero, so 3.9 becomes 3.
            int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
            bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
            obj.AddArmyToWorld(arg0, arg1, arg2);
            // Returns 0 because nothing is pushed back to Lua.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddArmyFallToWorld(IntPtr L)
    {
        try
        {
            // Three slots are expected: the manager, a string and a GameObject.
            ToLua.CheckArgsCount(L, 3);
            WorldTrackRoadManager obj = (WorldTrackRoadManager)ToLua.CheckObject(L, 1, typeof(WorldTrackRoadManager));
            string arg0 = ToLua.CheckString(L, 2);
            UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
            obj.AddArmyFallToWorld(arg0, arg1);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveMarchByUniqueID(IntPtr L)
    {
        try
        {
            // Two slots are expected: the manager and the march's id string.
            ToLua.CheckArgsCount(L, 2);
            WorldTrackRoadManager obj = (WorldTrackRoadManager)ToLua.CheckObject(L, 1, typeof(WorldTrackRoadManager));
            string arg0 = ToLua.CheckString(L, 2);
            obj.RemoveMarchByUniqueID(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveRoadByCharid(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            WorldTrackRoadManager obj = (WorldTrackRoadManager)ToLua.CheckObject(L, 1, typeof(WorldTrackRoadManager));
            // The owner id is cast from a Lua number to uint, dropping any fraction, so 12.7
            // becomes 12.
            uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
            obj.RemoveRoadByCharid(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int FocusMarchEntity(IntPtr L)
    {
        try
        {
            // Two slots are expected: the manager and the id of the march to focus.
            ToLua.CheckArgsCount(L, 2);
            WorldTrackRoadManager obj = (WorldTrackRoadManager)ToLua.CheckObject(L, 1, typeof(WorldTrackRoadManager));
            string arg0 = ToLua.CheckString(L, 2);
            obj.FocusMarchEntity(arg0);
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
            ToLua.PushObject(L, WorldTrackRoadManager.Instance);
            // Returns 1 for the single pushed instance.
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
