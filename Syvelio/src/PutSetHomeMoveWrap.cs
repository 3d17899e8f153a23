/*
 * Each static function treats stack slot 1 as the PutSetHomeMove instance, forwards the call to
 * the matching method and returns the number of values it pushed. Exceptions are turned into Lua
 * errors instead of crossing the native boundary.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for PutSetHomeMove, the home placer: starting a placement, dragging it, asking
/// whether its cells are free and keeping the touch flag.
/// </summary>
public class PutSetHomeMoveWrap
{
    /// <summary>
    /// System.Object is the Lua base, so these five functions plus __tostring are the only members
    /// Lua sees.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(PutSetHomeMove), typeof(System.Object), null);
        L.RegFunction("AddBuilding", new LuaCSFunction(AddBuilding));
        L.RegFunction("onDrag", new LuaCSFunction(onDrag));
        L.RegFunction("IsCellEmpty", new LuaCSFunction(IsCellEmpty));
        L.RegFunction("SetTouch", new LuaCSFunction(SetTouch));
        L.RegFunction("IsTouching", new LuaCSFunction(IsTouching));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        L.EndClass();
    }

    /// <summary>
    /// The attribute lets native Lua code call this static function on ahead-of-time compiled
    /// platforms.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddBuilding(IntPtr L)
    {
        try
        {
            // Expects two slots: the instance and one Lua table. CheckLuaTable raises a Lua error
            // when slot 2 is not a table.
            ToLua.CheckArgsCount(L, 2);
            PutSetHomeMove obj = (PutSetHomeMove)ToLua.CheckObject(L, 1, typeof(PutSetHomeMove));
            LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
            obj.AddBuilding(arg0);
            return 0;
        }
        catch (Exception e)
        {
            // toluaL_exception raises the exception as a Lua error, and its result is returned so
            // that control unwinds back into Lua.
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int onDrag(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            PutSetHomeMove obj = (PutSetHomeMove)ToLua.CheckObject(L, 1, typeof(PutSetHomeMove));
            // Converts the Lua vector in slot 2 into a Unity Vector3 that is passed by value.
            UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
            obj.onDrag(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IsCellEmpty(IntPtr L)
    {
        try
        {
            // Takes only the receiver; the result goes back to Lua as one boolean.
            ToLua.CheckArgsCount(L, 1);
            PutSetHomeMove obj = (PutSetHomeMove)ToLua.CheckObject(L, 1, typeof(PutSetHomeMove));
            bool o = obj.IsCellEmpty();
            // Returns 1 because exactly one boolean is left on the stack.
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetTouch(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            PutSetHomeMove obj = (PutSetHomeMove)ToLua.CheckObject(L, 1, typeof(PutSetHomeMove));
            // luaL_checkboolean raises a Lua error when slot 2 is not a boolean.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.SetTouch(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IsTouching(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            PutSetHomeMove obj = (PutSetHomeMove)ToLua.CheckObject(L, 1, typeof(PutSetHomeMove));
            bool o = obj.IsTouching();
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
