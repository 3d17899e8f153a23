/*
 * Singleton that owns the single Lua state. InitLua builds it once: it opens native libraries,
 * binds C# types, runs System/Global.lua, attaches a LuaLooper to the game root and then loads the
 * rl scripts. DoFile, CallFunction and GetTable all use that state, so InitLua must have run
 * first. Resetting the singleton closes the state and clears IsInited, so InitLua can run again.
 */
using Syvelio.Common;
using LuaInterface;
using UnityEngine;

// lua 管理类
public sealed class LuaManager : TSingleton<LuaManager>
{
    public bool IsInited { get; private set; }

    private LuaState luaState;

    private LuaLooper luaLooper;

    public static LuaManager getInstance()
    {
        return TSingleton<LuaManager>.Instance;
    }

    public void InitLua()
    {
        if (IsInited)
        {
            return;
        }

        // Set before any setup step, so a second call returns at once even if a step below throws.
        IsInited = true;

        luaState = new LuaState();
        OpenLibs();
        // Empties the Lua stack, dropping anything the library openers left on it.
        luaState.LuaSetTop(0);

        LuaBinder.Bind(luaState);

        LuaCoroutine.Register(luaState, Syvelio.GameState.Root.Instance);
        luaState.Start();

        StartMain();
        StartLooper();

        LoadRequireLuaFiles();
    }

    private void StartLooper()
    {
        luaLooper = Syvelio.GameState.Root.Instance.CachedGameObject.AddComponent<LuaLooper>();
        luaLooper.luaState = luaState;
    }

    private void StartMain()
    {
        luaState.DoFile("System/Global.lua");
    }

    private void OpenLibs()
    {
        luaState.OpenLibs(LuaDLL.luaopen_pb);
        luaState.OpenLibs(LuaDLL.luaopen_sproto_core);
        luaState.OpenLibs(LuaDLL.luaopen_protobuf_c);
        luaState.OpenLibs(LuaDLL.luaopen_lpeg);
        luaState.OpenLibs(LuaDLL.luaopen_bit);
        luaState.OpenLibs(LuaDLL.luaopen_socket_core);
        OpenCJson();
    }

    private void OpenCJson()
    {
        // Pushes the registry's _LOADED table, which require checks. Each LuaSetField(-2, ...)
        // stores the value on top of the stack into it, so require "cjson" and require
        // "cjson.safe" find the modules already loaded.
        luaState.LuaGetField(LuaIndexes.LUA_REGISTRYINDEX, "_LOADED");
        luaState.OpenLibs(LuaDLL.luaopen_cjson);
        luaState.LuaSetField(-2, "cjson");

        luaState.OpenLibs(LuaDLL.luaopen_cjson_safe);
        luaState.LuaSetField(-2, "cjson.safe");
    }

    private void LoadRequireLuaFiles()
    {
        luaState.DoFile("rl/game_data_init.lua");
        luaState.DoFile("rl/luaToUguiMangerInterface.lua");
        luaState.DoFile("rl/ugui_luaInit.lua");
        luaState.DoFile("rl/util_function.lua");
    }

    public object[] DoFile(string filename)
    {
        return luaState.DoFile(filename);
    }

    public object[] CallFunction(string funcName, params object[] args)
    {
        LuaFunction func = luaState.GetFunction(funcName, true);
        if (func != null)
        {
            return func.Call(args);
        }
        return null;
    }

    public LuaTable GetTable(string tableName)
    {
        return luaState.GetTable(tableName, true);
    }

    public int GetGlobalTableLength(string tableName)
    {
        // Calls a Lua function CommonUtility.GetGlobalTableLength; if that function is missing or
        // returns nothing the result is 0, and a non-integer result such as "3.5" makes int.Parse
        // throw.
        object[] results = CallFunction("CommonUtility.GetGlobalTableLength", tableName);
        if (results != null && results.Length > 0)
        {
            return int.Parse(results[0].ToString());
        }

        return 0;
    }

    public void Update()
    {

    }

    public void LateUpdate()
    {

    }

    public void FixedUpdate()
    {

    }

    public void LuaGC()
    {
        luaState.LuaGC(LuaGCOptions.LUA_GCCOLLECT, 0);
    }

    #region implement base class

    protected override void OnResetInstance()
    {
        if (!IsInited)
        {
            return;
        }
        Close();
        IsInited = false;

    }

    protected override void OnCreateInstance()
    {
        IsInited = false;
    }

    /// <summary>
    /// 获取到lua的函数栈 debug.traceback()
    /// </summary>
    public string GetLuaTraceback()
    {
        // Returns marker strings instead of throwing: "None" before init or after Close, "None
        // Ret" when traceback returns nothing.
        if (!IsInited || luaState == null)
        {
            return "None";
        }
        object[] ret = CallFunction("debug.traceback", "LuaManager");
        if (ret != null && ret.Length > 0)
        {
            return ret[0].ToString();
        }
        return "None Ret";
    }
    #endregion

    private void Close()
    {
        if (luaState != null)
        {
            // luaState is cleared before disposal, so checks made during shutdown see null rather
            // than a disposed state; the looper is destroyed before the state it drives.
            var ls = luaState;
            luaState = null;

            if (luaLooper != null)
            {
                GameObject.DestroyImmediate(luaLooper);
                luaLooper = null;
            }
            
            ls.Dispose();
        }
    }
}
