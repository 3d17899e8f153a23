/*
 * Registers UIPartEmitterManager with the Lua state so Lua can set up emitters and fire them
 * through the single Instance. Both set-up calls take a string, a template and a Lua function.
 * Emit takes a string, an int and two Vector3 values. Each method wrapper reads the manager from
 * slot 1, so Lua calls them with a colon on Instance, and none of them returns a value.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes UIPartEmitterManager to Lua: the shared Instance, setting up an emitter from a template
/// object or a resource path with a Lua function called once all parts have landed, and Emit.
/// </summary>
public class Syvelio_UI_UIPartEmit_UIPartEmitterManagerWrap
{
    public static void Register(LuaState L)
    {
        // Opens the class table with System.Object as base, and the three functions and the
        // Instance getter go into it until EndClass.
        L.BeginClass(typeof(Syvelio.UI.UIPartEmit.UIPartEmitterManager), typeof(System.Object), null);
        L.RegFunction("InitEmitter", new LuaCSFunction(InitEmitter));
        L.RegFunction("InitEmitterByRes", new LuaCSFunction(InitEmitterByRes));
        L.RegFunction("Emit", new LuaCSFunction(Emit));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int InitEmitter(IntPtr L)
    {
        try
        {
            // Four slots: the manager, a string, the template GameObject, and the Lua function.
            ToLua.CheckArgsCount(L, 4);
            Syvelio.UI.UIPartEmit.UIPartEmitterManager self = (Syvelio.UI.UIPartEmit.UIPartEmitterManager)ToLua.CheckObject(L, 1, typeof(Syvelio.UI.UIPartEmit.UIPartEmitterManager));
            string arg0 = ToLua.CheckString(L, 2);
            UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
            // CheckLuaFunction wraps the Lua function in a LuaFunction reference that C# can call
            // later.
            LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
            self.InitEmitter(arg0, arg1, arg2);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int InitEmitterByRes(IntPtr L)
    {
        try
        {
            // Same shape as InitEmitter, with the template given as a string at slot 3 instead of
            // a GameObject.
            ToLua.CheckArgsCount(L, 4);
            Syvelio.UI.UIPartEmit.UIPartEmitterManager self = (Syvelio.UI.UIPartEmit.UIPartEmitterManager)ToLua.CheckObject(L, 1, typeof(Syvelio.UI.UIPartEmit.UIPartEmitterManager));
            string arg0 = ToLua.CheckString(L, 2);
            string arg1 = ToLua.CheckString(L, 3);
            LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
            self.InitEmitterByRes(arg0, arg1, arg2);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Emit(IntPtr L)
    {
        try
        {
            // Five slots: the manager, a string, a number truncated to int, and two vectors.
            ToLua.CheckArgsCount(L, 5);
            Syvelio.UI.UIPartEmit.UIPartEmitterManager self = (Syvelio.UI.UIPartEmit.UIPartEmitterManager)ToLua.CheckObject(L, 1, typeof(Syvelio.UI.UIPartEmit.UIPartEmitterManager));
            string arg0 = ToLua.CheckString(L, 2);
            int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
            // ToVector3 converts the Lua values at slots 4 and 5 into Unity Vector3 structs.
            UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
            UnityEngine.Vector3 arg3 = ToLua.ToVector3(L, 5);
            self.Emit(arg0, arg1, arg2, arg3);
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
            // The Instance getter is registered with a null setter, so Lua can only read it.
            ToLua.PushObject(L, Syvelio.UI.UIPartEmit.UIPartEmitterManager.Instance);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
