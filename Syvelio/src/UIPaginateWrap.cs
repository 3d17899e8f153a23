/*
 * Exposes the UIPaginate component to Lua. Register builds a Lua class table whose methods and
 * properties each lead to one static callback below. Every callback reads its arguments from the
 * Lua stack at L, calls or reads the matching UIPaginate member, pushes any result and returns how
 * many values it pushed: 0 for methods and setters, 1 for getters and the equality test.
 * Exceptions thrown inside a callback are caught and raised as Lua errors instead of escaping into
 * native code. Init and InitLua both start the widget, but they take its two callback arguments in
 * different forms.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Static holder for the bindings. Nothing here keeps state between calls; all state lives on the
/// UIPaginate instance passed as the first Lua argument.
/// </summary>
public class UIPaginateWrap
{
    /// <summary>
    /// Must run once against the LuaState before any Lua script uses UIPaginate. Registrations only
    /// join this class because they sit between BeginClass and EndClass, so any new entry has to go
    /// inside that pair.
    /// </summary>
    public static void Register(LuaState L)
    {
        // Naming MonoBehaviour as the base type lets Lua fall through to the base class's bindings
        // for members not registered here.
        L.BeginClass(typeof(UIPaginate), typeof(UnityEngine.MonoBehaviour), null);
        L.RegFunction("Init", Init);
        L.RegFunction("InitLua", InitLua);
        L.RegFunction("AddPage", AddPage);
        // __eq and __tostring are Lua metamethods, so comparing two wrapped objects with == in
        // Lua, or calling tostring on one, lands in these callbacks.
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each RegVar pairs a getter with a setter, so reading paginate.x in Lua calls get_x and
        // assigning to it calls set_x.
        L.RegVar("pageDic", get_pageDic, set_pageDic);
        L.RegVar("dragRecognizer", get_dragRecognizer, set_dragRecognizer);
        L.RegVar("center", get_center, set_center);
        L.RegVar("pageUnit", get_pageUnit, set_pageUnit);
        L.RegVar("stable", get_stable, set_stable);
        L.RegVar("totalPage", get_totalPage, set_totalPage);
        L.RegVar("currentPage", get_currentPage, set_currentPage);
        L.RegVar("smoothTime", get_smoothTime, set_smoothTime);
        L.RegVar("smoothThreshold", get_smoothThreshold, set_smoothThreshold);
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks the static method as callable from native Lua code, which ahead-of-time
    /// compiled builds need.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int Init(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 5);
            UIPaginate paginate = (UIPaginate)ToLua.CheckObject(L, 1, typeof(UIPaginate));
            // luaL_checknumber returns a double and the cast truncates toward zero, so 3.9 gives
            // page 3 and -0.5 gives 0.
            int totalPage = (int)LuaDLL.luaL_checknumber(L, 2);
            int currentPage = (int)LuaDLL.luaL_checknumber(L, 3);

            Action<string, UIPageEnum> bindResource = null;
            LuaTypes bindType = LuaDLL.lua_type(L, 4);
            // The fourth argument may be either a Lua function or a C# delegate that already
            // exists. Anything that is not a function is checked as an Action<string, UIPageEnum>
            // object, and a value of any other type raises an error.
            if (bindType != LuaTypes.LUA_TFUNCTION)
            {
                bindResource = (Action<string, UIPageEnum>)ToLua.CheckObject(L, 4, typeof(Action<string, UIPageEnum>));
            }
            else
            {
                // DelegateFactory wraps the Lua function in a C# delegate of the required type, so
                // UIPaginate can invoke it like any other Action.
                LuaFunction bindFunc = ToLua.ToLuaFunction(L, 4);
                bindResource = DelegateFactory.CreateDelegate(typeof(Action<string, UIPageEnum>), bindFunc) as Action<string, UIPageEnum>;
            }

            Action<int> moveCall = null;
            LuaTypes moveType = LuaDLL.lua_type(L, 5);
            // Makes the same choice as for the fourth argument, this time for the Action<int> move
            // callback.
            if (moveType != LuaTypes.LUA_TFUNCTION)
            {
                moveCall = (Action<int>)ToLua.CheckObject(L, 5, typeof(Action<int>));
            }
            else
            {
                LuaFunction moveFunc = ToLua.ToLuaFunction(L, 5);
                moveCall = DelegateFactory.CreateDelegate(typeof(Action<int>), moveFunc) as Action<int>;
            }

            // The call runs only after all five arguments pass their checks, so a bad argument
            // leaves the component untouched.
            paginate.Init(totalPage, currentPage, bindResource, moveCall);
            return 0;
        }
        catch (Exception ex)
        {
            // Passes the caught exception to Lua as an error, so the failure surfaces in the
            // calling script.
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int InitLua(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 5);
            UIPaginate paginate = (UIPaginate)ToLua.CheckObject(L, 1, typeof(UIPaginate));
            int totalPage = (int)LuaDLL.luaL_checknumber(L, 2);
            int currentPage = (int)LuaDLL.luaL_checknumber(L, 3);
            LuaFunction bindResource = ToLua.CheckLuaFunction(L, 4);
            LuaFunction moveCall = ToLua.CheckLuaFunction(L, 5);
            paginate.InitLua(totalPage, currentPage, bindResource, moveCall);
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int AddPage(IntPtr L)
    {
        try
        {
            // Registers a page from exactly four arguments: the widget, a UIPageEnum type, a
            // key string and the page GameObject.
            ToLua.CheckArgsCount(L, 4);
            UIPaginate paginate = (UIPaginate)ToLua.CheckObject(L, 1, typeof(UIPaginate));
            // The page type arrives as a wrapped object checked against UIPageEnum, not as a plain
            // number.
            UIPageEnum type = (UIPageEnum)ToLua.CheckObject(L, 2, typeof(UIPageEnum));
            string key = ToLua.CheckString(L, 3);
            // CheckUnityObject is the check used for UnityEngine.Object arguments such as the page
            // GameObject.
            UnityEngine.GameObject page = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 4, typeof(UnityEngine.GameObject));
            paginate.AddPage(type, key, page);
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int op_Equality(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
            bool equal = left == right;
            LuaDLL.lua_pushboolean(L, equal);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_pageDic(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            Dictionary<UIPageEnum, UIPaginate.PageData> value = paginate.pageDic;
            // PushObject hands the dictionary to Lua as a wrapped C# object; it is not converted
            // into a Lua table.
            ToLua.PushObject(L, value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index pageDic on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_dragRecognizer(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            DragRecognizer value = paginate.dragRecognizer;
            // The cast to UnityEngine.Object selects the Push overload for Unity objects.
            ToLua.Push(L, (UnityEngine.Object)value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index dragRecognizer on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_center(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            // Vector2 is a struct, so Lua receives the value as it stands at this moment. A change
            // made in Lua only reaches the component when it is assigned back through set_center.
            UnityEngine.Vector2 value = paginate.center;
            ToLua.Push(L, value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index center on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_pageUnit(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            UnityEngine.Vector2 value = paginate.pageUnit;
            ToLua.Push(L, value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index pageUnit on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_stable(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            bool value = paginate.stable;
            LuaDLL.lua_pushboolean(L, value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index stable on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_totalPage(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            int value = paginate.totalPage;
            // The int is pushed as a Lua integer, matching the truncated value that set_totalPage
            // stored.
            LuaDLL.lua_pushinteger(L, value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index totalPage on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_currentPage(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            int value = paginate.currentPage;
            LuaDLL.lua_pushinteger(L, value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index currentPage on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_smoothTime(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            float value = paginate.smoothTime;
            LuaDLL.lua_pushnumber(L, value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index smoothTime on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_smoothThreshold(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            float value = paginate.smoothThreshold;
            LuaDLL.lua_pushnumber(L, value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index smoothThreshold on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_pageDic(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            Dictionary<UIPageEnum, UIPaginate.PageData> value = (Dictionary<UIPageEnum, UIPaginate.PageData>)ToLua.CheckObject(L, 2, typeof(Dictionary<UIPageEnum, UIPaginate.PageData>));
            paginate.pageDic = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index pageDic on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_dragRecognizer(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            // A value that is not a DragRecognizer makes CheckUnityObject raise an error before
            // the field is touched.
            DragRecognizer value = (DragRecognizer)ToLua.CheckUnityObject(L, 2, typeof(DragRecognizer));
            paginate.dragRecognizer = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index dragRecognizer on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_center(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            UnityEngine.Vector2 value = ToLua.ToVector2(L, 2);
            // Because Vector2 is a value type, this assignment is how a Lua-side change to center
            // takes effect on the component.
            paginate.center = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index center on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_pageUnit(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            UnityEngine.Vector2 value = ToLua.ToVector2(L, 2);
            // Same path as set_center: the Vector2 read from index 2 replaces pageUnit whole.
            paginate.pageUnit = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index pageUnit on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_stable(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            bool value = LuaDLL.luaL_checkboolean(L, 2);
            paginate.stable = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index stable on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_totalPage(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            // The value is truncated as in Init, so 4.8 stores 4.
            int value = (int)LuaDLL.luaL_checknumber(L, 2);
            paginate.totalPage = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index totalPage on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_currentPage(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            // The value is stored as given after truncation, for example 2.9 becomes 2. This
            // setter does not compare it with totalPage.
            int value = (int)LuaDLL.luaL_checknumber(L, 2);
            paginate.currentPage = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index currentPage on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_smoothTime(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            // The double from Lua is narrowed to float, so the stored value keeps only float
            // precision.
            float value = (float)LuaDLL.luaL_checknumber(L, 2);
            paginate.smoothTime = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index smoothTime on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_smoothThreshold(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIPaginate paginate = (UIPaginate)target;
            float value = (float)LuaDLL.luaL_checknumber(L, 2);
            paginate.smoothThreshold = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index smoothThreshold on a nil value" : ex.Message);
        }
    }
}
