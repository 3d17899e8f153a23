/*
 * Exposes LoginModule to Lua by registering a library named "LoginModule" whose entries are static
 * callbacks with the Lua C-function signature: each takes the Lua state and returns how many
 * values it pushed onto the stack. Register must run before Lua can reach any of them; it binds
 * seven method names and twelve field names to these callbacks. Field getters and setters find
 * their target object through GetTarget at stack slot 1, while method wrappers take it as the self
 * argument through GetNetObjectSelf. Instance and GetClassType read only static data, and New
 * builds a fresh LoginModule.
 */
using System.Collections.Generic;

public class LoginModuleWrap {
    public LoginModuleWrap() {
    }
    /// <summary>
    /// Cached Type handed back to Lua by GetClassType, so each call pushes this same value instead
    /// of evaluating typeof again.
    /// </summary>
    private static System.Type classType = typeof(LoginModule);

    public static void Register(nint L) {
        // The string in each entry is the name Lua code uses, and the delegate is the callback
        // that runs; "New" maps to _CreateLoginModule rather than to a method of the same name.
        LuaMethod[] methods = new LuaMethod[]{
            new LuaMethod("UpdateServerEntryList", new LuaInterface.LuaCSFunction(UpdateServerEntryList)),
            new LuaMethod("Flush", new LuaInterface.LuaCSFunction(Flush)),
            new LuaMethod("GetServerAddress", new LuaInterface.LuaCSFunction(GetServerAddress)),
            new LuaMethod("GetServerPort", new LuaInterface.LuaCSFunction(GetServerPort)),
            new LuaMethod("RandomGateway", new LuaInterface.LuaCSFunction(RandomGateway)),
            new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateLoginModule)),
            new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType))
        };
        // Each field pairs a getter with a setter callback; Instance gets null as its setter, so
        // no write path for it is supplied here.
        LuaField[] fields = new LuaField[]{
            new LuaField("isLogin", new LuaInterface.LuaCSFunction(get_isLogin), new LuaInterface.LuaCSFunction(set_isLogin)),
            new LuaField("isRegister", new LuaInterface.LuaCSFunction(get_isRegister), new LuaInterface.LuaCSFunction(set_isRegister)),
            new LuaField("selectedServer", new LuaInterface.LuaCSFunction(get_selectedServer), new LuaInterface.LuaCSFunction(set_selectedServer)),
            new LuaField("userID", new LuaInterface.LuaCSFunction(get_userID), new LuaInterface.LuaCSFunction(set_userID)),
            new LuaField("token", new LuaInterface.LuaCSFunction(get_token), new LuaInterface.LuaCSFunction(set_token)),
            new LuaField("account", new LuaInterface.LuaCSFunction(get_account), new LuaInterface.LuaCSFunction(set_account)),
            new LuaField("password", new LuaInterface.LuaCSFunction(get_password), new LuaInterface.LuaCSFunction(set_password)),
            new LuaField("gameParamUrl", new LuaInterface.LuaCSFunction(get_gameParamUrl), new LuaInterface.LuaCSFunction(set_gameParamUrl)),
            new LuaField("gameParamID", new LuaInterface.LuaCSFunction(get_gameParamID), new LuaInterface.LuaCSFunction(set_gameParamID)),
            new LuaField("accountType", new LuaInterface.LuaCSFunction(get_accountType), new LuaInterface.LuaCSFunction(set_accountType)),
            new LuaField("serverEntryList", new LuaInterface.LuaCSFunction(get_serverEntryList), new LuaInterface.LuaCSFunction(set_serverEntryList)),
            new LuaField("Instance", new LuaInterface.LuaCSFunction(get_Instance), null)
        };
        // Registers the library under the Lua name "LoginModule" for the LoginModule type, with
        // typeof(object) passed as the last argument.
        LuaScriptMgr.RegisterLib(L, "LoginModule", typeof(LoginModule), methods, fields, typeof(object));
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateLoginModule(nint L) {
        // lua_gettop gives the number of arguments passed, so only a bare LoginModule.New() with
        // zero arguments creates an object; LoginModule.New(5) sees a count of 1 and falls through
        // to the error.
        int count = LuaInterface.LuaDLL.lua_gettop(L);
        if (count == 0) {
            LoginModule module = new LoginModule();
            LuaScriptMgr.PushObject(L, module);
            return 1;
        }
        // luaL_error raises a Lua error carrying this message, so the caller gets an error instead
        // of a value.
        LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: LoginModule.New");
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClassType(nint L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// Shared by every field getter and setter: slot 1 must hold a LoginModule, and memberName only
    /// shapes the error text. When slot 1 is a table that is not a mapped object, the error reads
    /// "unknown member name isLogin"; any other non-object, such as nil, gives "attempt to index
    /// isLogin on a nil value".
    /// </summary>
    private static LoginModule GetTarget(nint L, string memberName) {
        LoginModule target = (LoginModule)LuaScriptMgr.GetLuaObject(L, 1);
        if (target == null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name " + memberName);
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index " + memberName + " on a nil value");
            }
        }
        return target;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_isLogin(nint L) {
        // Getters push one value and return 1, which tells Lua that exactly one result sits on the
        // stack.
        LoginModule target = GetTarget(L, "isLogin");
        LuaScriptMgr.Push(L, target.isLogin);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_isRegister(nint L) {
        LoginModule target = GetTarget(L, "isRegister");
        LuaScriptMgr.Push(L, target.isRegister);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_selectedServer(nint L) {
        LoginModule target = GetTarget(L, "selectedServer");
        LuaScriptMgr.Push(L, target.selectedServer);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_userID(nint L) {
        LoginModule target = GetTarget(L, "userID");
        LuaScriptMgr.Push(L, target.userID);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_token(nint L) {
        LoginModule target = GetTarget(L, "token");
        LuaScriptMgr.Push(L, target.token);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_account(nint L) {
        LoginModule target = GetTarget(L, "account");
        LuaScriptMgr.Push(L, target.account);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_password(nint L) {
        LoginModule target = GetTarget(L, "password");
        LuaScriptMgr.Push(L, target.password);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_gameParamUrl(nint L) {
        LoginModule target = GetTarget(L, "gameParamUrl");
        LuaScriptMgr.Push(L, target.gameParamUrl);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_gameParamID(nint L) {
        LoginModule target = GetTarget(L, "gameParamID");
        LuaScriptMgr.Push(L, target.gameParamID);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_accountType(nint L) {
        LoginModule target = GetTarget(L, "accountType");
        // The cast to System.Enum selects the Push overload for enum values, so the field reaches
        // Lua as an enum rather than as a plain int.
        LuaScriptMgr.Push(L, (System.Enum)target.accountType);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_serverEntryList(nint L) {
        LoginModule target = GetTarget(L, "serverEntryList");
        // PushObject is used here because the field holds a List, which is passed to Lua as an
        // object reference rather than as a primitive value.
        LuaScriptMgr.PushObject(L, target.serverEntryList);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_Instance(nint L) {
        // Needs no target object at slot 1, so Lua can read Instance straight off the library
        // table without an instance.
        LuaScriptMgr.PushObject(L, LoginModule.Instance);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_isLogin(nint L) {
        LoginModule target = GetTarget(L, "isLogin");
        // Setters read the new value from slot 3, with the target at slot 1; slot 2 is not read.
        // They push nothing and return 0.
        target.isLogin = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_isRegister(nint L) {
        LoginModule target = GetTarget(L, "isRegister");
        target.isRegister = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_selectedServer(nint L) {
        LoginModule target = GetTarget(L, "selectedServer");
        // The Lua number is cast to int, which truncates toward zero: 2.7 becomes 2 and -2.7
        // becomes -2. The same applies to gameParamID.
        target.selectedServer = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_userID(nint L) {
        LoginModule target = GetTarget(L, "userID");
        target.userID = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_token(nint L) {
        LoginModule target = GetTarget(L, "token");
        target.token = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_account(nint L) {
        LoginModule target = GetTarget(L, "account");
        target.account = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_password(nint L) {
        LoginModule target = GetTarget(L, "password");
        target.password = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_gameParamUrl(nint L) {
        LoginModule target = GetTarget(L, "gameParamUrl");
        target.gameParamUrl = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_gameParamID(nint L) {
        LoginModule target = GetTarget(L, "gameParamID");
        target.gameParamID = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_accountType(nint L) {
        LoginModule target = GetTarget(L, "accountType");
        // GetNetObject is asked for the AccountType type, and its result is cast to that enum, so
        // the value at slot 3 must come back as an AccountType.
        target.accountType = (LoginModule.AccountType)LuaScriptMgr.GetNetObject(L, 3, typeof(LoginModule.AccountType));
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_serverEntryList(nint L) {
        LoginModule target = GetTarget(L, "serverEntryList");
        target.serverEntryList = (List<LoginModule.ServerEntry>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<LoginModule.ServerEntry>));
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int UpdateServerEntryList(nint L) {
        // Only one argument, the object itself, is accepted, so Lua must call these methods as
        // module:Flush() with colon syntax and no further arguments.
        LuaScriptMgr.CheckArgsCount(L, 1);
        LoginModule module = (LoginModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "LoginModule");
        module.UpdateServerEntryList();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Flush(nint L) {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LoginModule module = (LoginModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "LoginModule");
        module.Flush();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetServerAddress(nint L) {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LoginModule module = (LoginModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "LoginModule");
        // The address string is pushed as the single return value; GetServerPort below does the
        // same with an int.
        string address = module.GetServerAddress();
        LuaScriptMgr.Push(L, address);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetServerPort(nint L) {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LoginModule module = (LoginModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "LoginModule");
        int port = module.GetServerPort();
        LuaScriptMgr.Push(L, port);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int RandomGateway(nint L) {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LoginModule module = (LoginModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "LoginModule");
        // RandomGateway returns nothing to Lua, so the wrapper returns 0 after the call.
        module.RandomGateway();
        return 0;
    }
}
