/*
 * Exposes a scene manager component to Lua. Register builds a Lua class whose base is
 * MonoBehaviour and binds each listed method and read-only property to a static callback here.
 * Every instance callback takes the same path: read and type-check arguments from the Lua stack,
 * with slot 1 as the receiving instance, call the matching member, push any result, and return how
 * many values were pushed. Only the Instance getter reads no receiver. An exception raised on that
 * path is turned into a Lua error by toluaL_exception instead of escaping the callback. Register
 * has to run on the LuaState before Lua code can use these names.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state; the constructor is empty and every member Register binds is static, so no
/// instance is needed.
/// </summary>
public class Syvelio_Scene_HomeSceneManagerWrap
{
    public Syvelio_Scene_HomeSceneManagerWrap()
    {
    }

    /// <summary>
    /// BeginClass and EndClass bracket the whole registration, so every RegFunction and RegVar call
    /// must stay between them.
    /// </summary>
    public static void Register(LuaState L)
    {
        // MonoBehaviour is given as the base type so the Lua class chains to that wrapper for
        // inherited members.
        L.BeginClass(typeof(Syvelio.Scene.HomeSceneManager), typeof(UnityEngine.MonoBehaviour), null);
        L.RegFunction("Init", new LuaCSFunction(Init));
        L.RegFunction("SlideToPos", new LuaCSFunction(SlideToPos));
        L.RegFunction("CameraScan", new LuaCSFunction(CameraScan));
        L.RegFunction("SlideToBuild", new LuaCSFunction(SlideToBuild));
        L.RegFunction("CameraMoveToBuild", new LuaCSFunction(CameraMoveToBuild));
        L.RegFunction("RestoreCameraPos", new LuaCSFunction(RestoreCameraPos));
        L.RegFunction("ClickToBuild", new LuaCSFunction(ClickToBuild));
        L.RegFunction("Clear", new LuaCSFunction(Clear));
        L.RegFunction("UnSelectBuild", new LuaCSFunction(UnSelectBuild));
        L.RegFunction("EnterScene", new LuaCSFunction(EnterScene));
        L.RegFunction("LevelScene", new LuaCSFunction(LevelScene));
        L.RegFunction("OnSceneChanged", new LuaCSFunction(OnSceneChanged));
        L.RegFunction("GetHomeOpCamera", new LuaCSFunction(GetHomeOpCamera));
        L.RegFunction("ClickAction", new LuaCSFunction(ClickAction));
        L.RegFunction("EnableInput", new LuaCSFunction(EnableInput));
        L.RegFunction("EnableCamera", new LuaCSFunction(EnableCamera));
        L.RegFunction("CreateChest", new LuaCSFunction(CreateChest));
        L.RegFunction("OpenChest", new LuaCSFunction(OpenChest));
        L.RegFunction("RemoveAllChest", new LuaCSFunction(RemoveAllChest));
        // Binding __eq makes Lua's == on two of these objects run op_Equality rather than compare
        // raw userdata.
        L.RegFunction("__eq", new LuaCSFunction(op_Equality));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // Passing null as the setter makes each property read-only from Lua.
        L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
        L.RegVar("CachedGameObject", new LuaCSFunction(get_CachedGameObject), null);
        L.RegVar("CachedTransform", new LuaCSFunction(get_CachedTransform), null);
        L.RegVar("ShipBuildRoot", new LuaCSFunction(get_ShipBuildRoot), null);
        L.RegVar("IslandBuildRoot", new LuaCSFunction(get_IslandBuildRoot), null);
        L.RegVar("CameraRoot", new LuaCSFunction(get_CameraRoot), null);
        L.RegVar("SceneID", new LuaCSFunction(get_SceneID), null);
        L.RegVar("CameraController", new LuaCSFunction(get_CameraController), null);
        L.RegVar("ChestRoot", new LuaCSFunction(get_ChestRoot), null);
        L.RegVar("UIImgGroup", new LuaCSFunction(get_UIImgGroup), null);
        L.RegVar("UITextGroup", new LuaCSFunction(get_UITextGroup), null);
        L.EndClass();
    }

    /// <summary>
    /// MonoPInvokeCallback marks the static method as callable from native code, which
    /// ahead-of-time compiled platforms need for Lua to invoke it through a function pointer.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Init(IntPtr L)
    {
        try
        {
            // The count is exact and includes the instance, so Lua must call it as obj:Init().
            // Calling it as obj.Init(), or passing an extra argument, raises an error.
            ToLua.CheckArgsCount(L, 1);
            // CheckObject raises a Lua error if slot 1 is not a HomeSceneManager, so the member is
            // never reached with a wrong receiver.
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            self.Init();
            // Returning 0 tells Lua that no results were pushed.
            return 0;
        }
        catch (Exception e)
        {
            // Converts the C# exception into a Lua error so it does not propagate across the
            // native call boundary into the Lua runtime.
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SlideToPos(IntPtr L)
    {
        try
        {
            // Two slots: the instance, then the target position.
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
            self.SlideToPos(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CameraScan(IntPtr L)
    {
        try
        {
            // Three slots: the instance, a Lua function in slot 2 and a Lua table in slot 3. Each
            // is type-checked before the call.
            ToLua.CheckArgsCount(L, 3);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
            LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
            self.CameraScan(arg0, arg1);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SlideToBuild(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            // The cast truncates toward zero, so a Lua value of 2.9 selects 2 and -1.5 becomes -1.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            self.SlideToBuild(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CameraMoveToBuild(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            // Same truncation as SlideToBuild: a fractional number is cut to its integer part
            // before the call.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            self.CameraMoveToBuild(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RestoreCameraPos(IntPtr L)
    {
        try
        {
            // Only the instance is read; this call takes no further arguments.
            ToLua.CheckArgsCount(L, 1);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            self.RestoreCameraPos();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ClickToBuild(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            // The integer argument is read with luaL_checknumber, so a non-numeric value raises a
            // Lua error before ClickToBuild runs.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            self.ClickToBuild(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Clear(IntPtr L)
    {
        try
        {
            // Single-slot call like Init: passing anything after the instance fails the count
            // check.
            ToLua.CheckArgsCount(L, 1);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            self.Clear();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int UnSelectBuild(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            self.UnSelectBuild();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int EnterScene(IntPtr L)
    {
        try
        {
            // Takes no arguments beyond the instance, the same as LevelScene below.
            ToLua.CheckArgsCount(L, 1);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            self.EnterScene();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LevelScene(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            self.LevelScene();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnSceneChanged(IntPtr L)
    {
        try
        {
            // Two slots: the instance and a scene ID.
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            // The scene ID is checked as an object of SceneIDEnum type, so Lua passes a value of
            // the kind pushed by the SceneIDEnum wrapper's fields or IntToEnum.
            Syvelio.Scene.SceneIDEnum arg0 = (Syvelio.Scene.SceneIDEnum)ToLua.CheckObject(L, 2, typeof(Syvelio.Scene.SceneIDEnum));
            self.OnSceneChanged(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetHomeOpCamera(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            // The camera comes straight from the member; whatever it returns is pushed unchanged.
            UnityEngine.Camera o = self.GetHomeOpCamera();
            ToLua.Push(L, o);
            // Returns 1 because exactly one value, the camera, was pushed.
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ClickAction(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            self.ClickAction();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int EnableInput(IntPtr L)
    {
        try
        {
            // Two slots: the instance and a boolean flag.
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            // luaL_checkboolean reads slot 2 as the flag handed to EnableInput.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            self.EnableInput(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int EnableCamera(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            // Reads the flag the same way as EnableInput and passes it to EnableCamera.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            self.EnableCamera(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateChest(IntPtr L)
    {
        try
        {
            // Four slots, in order: the instance, an integer, a string and a position vector.
            ToLua.CheckArgsCount(L, 4);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            // Truncated like the other integer arguments, so 4.5 is passed as 4.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            // CheckString raises a Lua error when slot 3 is not a string.
            string arg1 = ToLua.CheckString(L, 3);
            UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
            self.CreateChest(arg0, arg1, arg2);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OpenChest(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            // The integer is truncated before OpenChest receives it, for example 1.8 becomes 1.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            self.OpenChest(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveAllChest(IntPtr L)
    {
        try
        {
            // Takes only the instance; the member is called with no arguments.
            ToLua.CheckArgsCount(L, 1);
            Syvelio.Scene.HomeSceneManager self = (Syvelio.Scene.HomeSceneManager)ToLua.CheckObject(L, 1, typeof(Syvelio.Scene.HomeSceneManager));
            self.RemoveAllChest();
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
            // Lua calls __eq with two operands, so the count is always checked as two.
            ToLua.CheckArgsCount(L, 2);
            // ToObject performs no type check. If either operand is not a Unity object, the cast
            // throws and the catch reports it as a Lua error.
            UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // Uses UnityEngine.Object's == operator, which also treats a destroyed object as equal
            // to null.
            bool o = arg0 == arg1;
            // The boolean result is pushed for Lua's == to return.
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
            // Instance is static, so nothing is read from the stack; the getter works whether or
            // not a receiver is present.
            ToLua.Push(L, Syvelio.Scene.HomeSceneManager.Instance);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_CachedGameObject(IntPtr L)
    {
        // o is declared outside the try so the catch can tell a nil receiver apart from other
        // failures.
        object o = null;

        try
        {
            // ToObject does no type check. A nil receiver gives null here, and a value of another
            // type fails at the cast below.
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            // If o is null, this access throws NullReferenceException, which the catch reports as
            // indexing on a nil value.
            UnityEngine.GameObject ret = obj.CachedGameObject;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            // A null receiver gets the fixed nil message. An InvalidCastException from a wrong
            // receiver type, or a failure inside the property, keeps the exception's own message.
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CachedGameObject on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_CachedTransform(IntPtr L)
    {
        object o = null;

        try
        {
            // Same receiver handling as CachedGameObject: null comes back when slot 1 is nil.
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            UnityEngine.Transform ret = obj.CachedTransform;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            // Picks the message by whether a receiver was read, as in the getter above.
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CachedTransform on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ShipBuildRoot(IntPtr L)
    {
        object o = null;

        try
        {
            // The receiver is cast without a check, so the nil and wrong-type cases are sorted out
            // in the catch.
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            UnityEngine.Transform ret = obj.ShipBuildRoot;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ShipBuildRoot on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_IslandBuildRoot(IntPtr L)
    {
        object o = null;

        try
        {
            // Same read-and-cast pattern as ShipBuildRoot, for the other build root.
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            UnityEngine.Transform ret = obj.IslandBuildRoot;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IslandBuildRoot on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_CameraRoot(IntPtr L)
    {
        object o = null;

        try
        {
            // The transform returned by CameraRoot is pushed as a Unity object.
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            UnityEngine.Transform ret = obj.CameraRoot;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CameraRoot on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_SceneID(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            // SceneID is an enum value, pushed as the enum rather than as a plain number.
            Syvelio.Scene.SceneIDEnum ret = obj.SceneID;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SceneID on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_CameraController(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            // Returns the camera controller component, pushed as whatever object CameraController
            // holds.
            Syvelio.Common.HomeCameraController ret = obj.CameraController;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CameraController on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ChestRoot(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            // Reads ChestRoot from the receiver; a nil receiver ends in the catch with the nil
            // message.
            UnityEngine.Transform ret = obj.ChestRoot;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ChestRoot on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_UIImgGroup(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            // RectTransform result, pushed the same way as the Transform getters.
            UnityEngine.RectTransform ret = obj.UIImgGroup;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index UIImgGroup on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_UITextGroup(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Syvelio.Scene.HomeSceneManager obj = (Syvelio.Scene.HomeSceneManager)o;
            // Mirrors UIImgGroup for the text group; only the property and the error text differ.
            UnityEngine.RectTransform ret = obj.UITextGroup;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index UITextGroup on a nil value" : e.Message);
        }
    }
}
