/*
 * Exposes WorkerManager to Lua through ToLua. Register declares the class with a ShowWorker
 * method, a tostring metamethod and an Instance property. Each callback checks the Lua stack,
 * calls the C# member and turns any exception into a Lua error.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for WorkerManager: the shared Instance and ShowWorker, which shows or hides a
/// building's workers.
/// </summary>
public class WorkerManagerWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(WorkerManager), typeof(System.Object), null);
        L.RegFunction("ShowWorker", new LuaCSFunction(ShowWorker));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // No setter is passed, so Lua can read Instance but cannot assign it.
        L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ShowWorker(IntPtr L)
    {
        try
        {
            // Three slots are expected: the manager itself (method-call syntax), a BuildingEntity
            // and a boolean.
            ToLua.CheckArgsCount(L, 3);
            WorkerManager obj = (WorkerManager)ToLua.CheckObject(L, 1, typeof(WorkerManager));
            Syvelio.Home.BuildingEntity arg0 = (Syvelio.Home.BuildingEntity)ToLua.CheckUnityObject(L, 2, typeof(Syvelio.Home.BuildingEntity));
            bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
            obj.ShowWorker(arg0, arg1);
            // Returns 0 because nothing is pushed back to Lua.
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
            ToLua.PushObject(L, WorkerManager.Instance);
            // Returns 1 for the single value pushed.
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
