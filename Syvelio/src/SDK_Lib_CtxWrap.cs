/*
 * Lua gets the context through instance() and then reads its fields through RegVar accessors. Each
 * getter takes the object from slot 1 and pushes the field; DragBoss alone has a setter. The
 * methods check their argument counts and the accessors do not. When an accessor fails and slot 1
 * held no object, the error reads as a nil-index message.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for the SDK context Ctx: instance(), the three placers (DragHome, DragSuperPit,
/// DragBoss), the boss objects by code (getMonsterBossGo) and the settings store (m_systemSetting).
/// </summary>
public class SDK_Lib_CtxWrap
{
    public static void Register(LuaState L)
    {
        // System.Object as the base means only the members registered below exist on the Lua side.
        L.BeginClass(typeof(SDK.Lib.Ctx), typeof(System.Object), null);
        L.RegFunction("instance", new LuaCSFunction(instance));
        L.RegFunction("getMonsterBossGo", new LuaCSFunction(getMonsterBossGo));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        L.RegVar("m_systemSetting", new LuaCSFunction(get_m_systemSetting), null);
        // DragBoss is the only writable field; the others receive a null setter, which leaves them
        // read-only from Lua.
        L.RegVar("DragBoss", new LuaCSFunction(get_DragBoss), new LuaCSFunction(set_DragBoss));
        L.RegVar("DragHome", new LuaCSFunction(get_DragHome), null);
        L.RegVar("DragSuperPit", new LuaCSFunction(get_DragSuperPit), null);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int instance(IntPtr L)
    {
        try
        {
            // Zero arguments, so Lua calls this as Ctx.instance() with no receiver.
            ToLua.CheckArgsCount(L, 0);
            SDK.Lib.Ctx o = SDK.Lib.Ctx.instance();
            ToLua.PushObject(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getMonsterBossGo(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            SDK.Lib.Ctx obj = (SDK.Lib.Ctx)ToLua.CheckObject(L, 1, typeof(SDK.Lib.Ctx));
            // Slot 2 holds the string key passed on to getMonsterBossGo.
            string arg0 = ToLua.CheckString(L, 2);
            UnityEngine.GameObject o = obj.getMonsterBossGo(arg0);
            ToLua.Push(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_m_systemSetting(IntPtr L)
    {
        // Declared outside the try so the catch can tell a missing receiver apart from a failure
        // inside the getter.
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            SDK.Lib.Ctx obj = (SDK.Lib.Ctx)o;
            SDK.Lib.SystemSetting ret = obj.m_systemSetting;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            // o stays null only when slot 1 gave no object; any other failure reports the
            // exception's own message.
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_systemSetting on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_DragBoss(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            SDK.Lib.Ctx obj = (SDK.Lib.Ctx)o;
            PutSetMonsterBoss ret = obj.DragBoss;
            // Pushed with ToLua.Push, which matches the Unity-object check the setter applies to
            // this field.
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DragBoss on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_DragHome(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            SDK.Lib.Ctx obj = (SDK.Lib.Ctx)o;
            PutSetHomeMove ret = obj.DragHome;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DragHome on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_DragSuperPit(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            SDK.Lib.Ctx obj = (SDK.Lib.Ctx)o;
            PutSetSuperPit ret = obj.DragSuperPit;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DragSuperPit on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_DragBoss(IntPtr L)
    {
        object o = null;

        try
        {
            // Slot 1 is the Ctx receiver, and slot 2 is the new value.
            o = ToLua.ToObject(L, 1);
            SDK.Lib.Ctx obj = (SDK.Lib.Ctx)o;
            // The value must be a PutSetMonsterBoss Unity object; otherwise CheckUnityObject
            // raises a Lua error.
            PutSetMonsterBoss arg0 = (PutSetMonsterBoss)ToLua.CheckUnityObject(L, 2, typeof(PutSetMonsterBoss));
            obj.DragBoss = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DragBoss on a nil value" : e.Message);
        }
    }
}
