/*
 * Registers World.WorldStationArmyManager with ToLua under MonoBehaviour. It provides three
 * methods, equality and tostring metamethods, and an Instance property. Each callback checks its
 * argument count and types, calls the C# member, and reports any exception to Lua through
 * toluaL_exception.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for WorldStationArmyManager: the shared Instance and adding or removing station
/// armies by id or by owner.
/// </summary>
public class World_WorldStationArmyManagerWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(World.WorldStationArmyManager), typeof(UnityEngine.MonoBehaviour), null);
        L.RegFunction("AddStationArmy", new LuaCSFunction(AddStationArmy));
        L.RegFunction("RemoveStationArmy", new LuaCSFunction(RemoveStationArmy));
        L.RegFunction("RemoveStationArmyByCharid", new LuaCSFunction(RemoveStationArmyByCharid));
        // Equality is routed through C#, so Lua compares these objects with Unity's == operator.
        L.RegFunction("__eq", new LuaCSFunction(op_Equality));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddStationArmy(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 3);
            World.WorldStationArmyManager obj = (World.WorldStationArmyManager)ToLua.CheckObject(L, 1, typeof(World.WorldStationArmyManager));
            string arg0 = ToLua.CheckString(L, 2);
            // Slot 2 holds the id string and slot 3 holds the Lua table with the army data.
            LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
            obj.AddStationArmy(arg0, arg1);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveStationArmy(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            World.WorldStationArmyManager obj = (World.WorldStationArmyManager)ToLua.CheckObject(L, 1, typeof(World.WorldStationArmyManager));
            string arg0 = ToLua.CheckString(L, 2);
            obj.RemoveStationArmy(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveStationArmyByCharid(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            World.WorldStationArmyManager obj = (World.WorldStationArmyManager)ToLua.CheckObject(L, 1, typeof(World.WorldStationArmyManager));
            // The owner id is read as a Lua number and cast to uint, dropping any fraction.
            uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
            obj.RemoveStationArmyByCharid(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int op_Equality(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            // ToObject does no type check. A value that is not a Unity Object makes the cast
            // throw, and the catch reports that to Lua.
            UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // Both operands are typed as UnityEngine.Object, so Unity's == applies and a destroyed
            // object compares equal to a nil argument.
            bool o = arg0 == arg1;
            LuaDLL.lua_pushboolean(L, o);
            return 1;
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
            ToLua.Push(L, World.WorldStationArmyManager.Instance);
            // Returns 1 for the single pushed instance.
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
