/// <summary>
/// Exposes the LoginModule.AccountType enum to Lua as a library named "LoginModule.AccountType".
/// Trial and Registered each push their enum member, and IntToEnum turns a Lua number into an
/// AccountType.
/// </summary>
public class LoginModule_AccountTypeWrap {
    public LoginModule_AccountTypeWrap() {
    }
    private static LuaMethod[] enums = new LuaMethod[]{new LuaMethod("Trial", new LuaInterface.LuaCSFunction(GetTrial)), new LuaMethod("Registered", new LuaInterface.LuaCSFunction(GetRegistered)), new LuaMethod("IntToEnum", new LuaInterface.LuaCSFunction(IntToEnum))};
    public static void Register(nint L) {
        LuaScriptMgr.RegisterLib(L, "LoginModule.AccountType", typeof(LoginModule.AccountType), enums);
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetTrial(nint L) {
        LuaScriptMgr.Push(L, (System.Enum)LoginModule.AccountType.Trial);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetRegistered(nint L) {
        LuaScriptMgr.Push(L, (System.Enum)LoginModule.AccountType.Registered);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int IntToEnum(nint L) {
        // The number at slot 1 is truncated to int and cast without any range check, so an input
        // of 7 yields an AccountType holding 7 even though no named member has that value.
        int value = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
        LoginModule.AccountType accountType = (LoginModule.AccountType)value;
        LuaScriptMgr.Push(L, (System.Enum)accountType);
        return 1;
    }
}
