/*
 * Registers GameSceneManager with the Lua state so Lua can reach the single Instance and call its
 * scene methods on it. Method wrappers take the manager from stack slot 1 and the arguments after
 * it, call the method and push nothing back. CurrentScene is read from whichever manager object
 * the property is read on.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for GameSceneManager: the shared Instance, SwitchScene, the current scene and its input and camera switches.
/// </summary>
public class Syvelio_Scene_GameSceneManagerWrap
{
    public static void Register(LuaState L)
    {
        // Opens the class table with System.Object as base, and the registrations below go into it
        // until EndClass.
        L.BeginClass(typeof(Syvelio.Scene.GameSceneManager), typeof(System.Object), null);
        L.RegFunction("SwitchScene", new LuaCSFunction(SwitchScene));
        L.RegFunction("EnableCurrentSceneInput", new LuaCSFunction(EnableCurrentSceneInput));
        L.RegFunction("EnableCurrentSceneCamera", new LuaCSFunction(EnableCurrentSceneCamera));
        L.RegFunction("EnableSceneCamera", new LuaCSFunction(EnableSceneCamera));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // Both RegVar calls pass null as the setter, so Lua can read Instance and CurrentScene but
        // has no C# setter to assign through.
        L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
        L.RegVar("CurrentScene", new LuaCSFunction(get_CurrentScene), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SwitchScene(IntPtr L)
    {
        try
        {
            // Slot 1 must be a GameSceneManager, so Lua calls this as Instance:SwitchScene(id). A
            // dot call without the object fails the two-argument check.
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.GameSceneManager obj = (Syvelio.Scene.GameSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.GameSceneManager));
            // The scene id must be a value CheckObject accepts as SceneIDEnum, and anything else
            // raises an error.
            Syvelio.Scene.SceneIDEnum arg0 = (Syvelio.Scene.SceneIDEnum)ToLua.CheckObject(L, 2, typeof(Syvelio.Scene.SceneIDEnum));
            obj.SwitchScene(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int EnableCurrentSceneInput(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.GameSceneManager obj = (Syvelio.Scene.GameSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.GameSceneManager));
            // The input switch is read as a boolean from slot 2.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.EnableCurrentSceneInput(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int EnableCurrentSceneCamera(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.GameSceneManager obj = (Syvelio.Scene.GameSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.GameSceneManager));
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.EnableCurrentSceneCamera(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int EnableSceneCamera(IntPtr L)
    {
        try
        {
            // Three slots: the manager, the scene whose camera is switched, and the on/off flag.
            ToLua.CheckArgsCount(L, 3);
            Syvelio.Scene.GameSceneManager obj = (Syvelio.Scene.GameSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.GameSceneManager));
            Syvelio.Scene.SceneIDEnum arg0 = (Syvelio.Scene.SceneIDEnum)ToLua.CheckObject(L, 2, typeof(Syvelio.Scene.SceneIDEnum));
            bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
            obj.EnableSceneCamera(arg0, arg1);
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
            // PushObject hands Lua the manager instance without reading the stack.
            ToLua.PushObject(L, Syvelio.Scene.GameSceneManager.Instance);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_CurrentScene(IntPtr L)
    {
        try
        {
            // The getter receives the object the property was read on at slot 1. Anything that
            // leaves obj null or of another type throws inside this try, and the catch reports it
            // as a Lua error.
            Syvelio.Scene.GameSceneManager obj = (Syvelio.Scene.GameSceneManager)ToLua.ToObject(L, 1);
            ToLua.PushObject(L, obj.CurrentScene);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
