/*
 * Exposes the UIResource component to Lua. Register creates a class table that falls back to
 * MonoBehaviour and binds two methods, equality, tostring and three component references. Each
 * callback reads its arguments from the Lua stack, forwards them to UIResource, pushes any result
 * and returns the number of values pushed; exceptions are caught and raised as Lua errors. The
 * image, text and change properties hold UnityEngine.UI components, so their getters push them as
 * Unity objects and their setters check the incoming value against Image or Text.
 */
using System;
using LuaInterface;

public class UIResourceWrap
{
    /// <summary>
    /// Call once on the LuaState before Lua uses UIResource. An entry only joins this class when it
    /// is placed between BeginClass and EndClass.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(UIResource), typeof(UnityEngine.MonoBehaviour), null);
        L.RegFunction("SetResource", SetResource);
        L.RegFunction("UpData", UpData);
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", ToLua.op_ToString);
        L.RegVar("image", get_image, set_image);
        L.RegVar("text", get_text, set_text);
        L.RegVar("change", get_change, set_change);
        L.EndClass();
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int SetResource(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            UIResource resource = (UIResource)ToLua.CheckObject(L, 1, typeof(UIResource));
            int data = (int)LuaDLL.luaL_checknumber(L, 2);
            resource.SetResource(data);
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, null);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int UpData(IntPtr L)
    {
        try
        {
            // Takes exactly three arguments: the component, the target truncated to int, and a
            // boolean passed on as withAni.
            ToLua.CheckArgsCount(L, 3);
            UIResource resource = (UIResource)ToLua.CheckObject(L, 1, typeof(UIResource));
            int target = (int)LuaDLL.luaL_checknumber(L, 2);
            bool withAni = LuaDLL.luaL_checkboolean(L, 3);
            // Both values are checked before UpData runs, so an argument of the wrong type leaves
            // the component unchanged.
            resource.UpData(target, withAni);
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
    private static int get_image(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIResource resource = (UIResource)target;
            UnityEngine.UI.Image value = resource.image;
            ToLua.Push(L, (UnityEngine.Object)value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index image on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_text(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIResource resource = (UIResource)target;
            UnityEngine.UI.Text value = resource.text;
            ToLua.Push(L, (UnityEngine.Object)value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index text on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int get_change(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIResource resource = (UIResource)target;
            UnityEngine.UI.Text value = resource.change;
            ToLua.Push(L, (UnityEngine.Object)value);
            return 1;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index change on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_image(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIResource resource = (UIResource)target;
            UnityEngine.UI.Image value = (UnityEngine.UI.Image)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.Image));
            resource.image = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index image on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_text(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIResource resource = (UIResource)target;
            UnityEngine.UI.Text value = (UnityEngine.UI.Text)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.Text));
            resource.text = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index text on a nil value" : ex.Message);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int set_change(IntPtr L)
    {
        object target = null;
        try
        {
            target = ToLua.ToObject(L, 1);
            UIResource resource = (UIResource)target;
            UnityEngine.UI.Text value = (UnityEngine.UI.Text)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.Text));
            resource.change = value;
            return 0;
        }
        catch (Exception ex)
        {
            return LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index change on a nil value" : ex.Message);
        }
    }
}
