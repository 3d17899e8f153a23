/*
 * Exposes GatewayHandler to Lua scripts. Register builds a table of Lua-callable functions plus
 * one field, then passes them to LuaScriptMgr.RegisterLib under the Lua name "GatewayHandler".
 * Each callback reads its arguments from the Lua stack by position (starting at 1), converts them
 * to the C# parameter types and calls the matching static GatewayHandler method. The returned int
 * is how many values the callback pushed back to Lua: New, GetClassType and the Instance getter
 * push one each, and the rest push nothing and return 0.
 */
using LuaInterface;

public class GatewayHandlerWrap
{
	public GatewayHandlerWrap()
	{
	}

	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call.
	/// </summary>
	static System.Type classType = typeof(GatewayHandler);
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("RegisterPlayer", RegisterPlayer),
			new LuaMethod("Relogin", Relogin),
			new LuaMethod("SwitchAccount", SwitchAccount),
			new LuaMethod("ReqAuth", ReqAuth),
			new LuaMethod("ReqSendMobileCode", ReqSendMobileCode),
			new LuaMethod("ReqRegisterAccount", ReqRegisterAccount),
			new LuaMethod("ReqBindAccount", ReqBindAccount),
			new LuaMethod("ReqDisbandAccount", ReqDisbandAccount),
			new LuaMethod("ChangeServer", ChangeServer),
			new LuaMethod("TryAccessGameParam", TryAccessGameParam),
			new LuaMethod("GetBoardNotice", GetBoardNotice),
			new LuaMethod("ReqPay", ReqPay),
			new LuaMethod("OnRetPay", OnRetPay),
			new LuaMethod("New", _CreateGatewayHandler),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Only a getter is supplied and the setter slot is null, so get_Instance is the only
		// accessor wired for this field.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
		};

		// typeof(object) is passed as the base type, so no other wrapped base class is linked in.
		LuaScriptMgr.RegisterLib(L, "GatewayHandler", typeof(GatewayHandler), methods, fields, typeof(object));
	}

	/// <summary>
	/// The attribute marks each static callback for native Lua code to call back into managed code,
	/// which ahead-of-time compiled builds need.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGatewayHandler(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only the no-argument constructor is exposed. Calling New with any arguments goes to
		// luaL_error instead of creating an object.
		if (count == 0)
		{
			GatewayHandler obj = new GatewayHandler();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GatewayHandler.New");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		// Pushes whatever GatewayHandler.Instance currently holds. No object is created here.
		LuaScriptMgr.PushObject(L, GatewayHandler.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterPlayer(System.IntPtr L)
	{
		// The argument count must match exactly, so scripts cannot omit trailing arguments.
		LuaScriptMgr.CheckArgsCount(L, 3);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Lua numbers arrive as doubles and the cast truncates toward zero, so a script passing
		// 2.9 delivers 2.
		byte arg1 = (byte)LuaScriptMgr.GetNumber(L, 2);
		uint arg2 = (uint)LuaScriptMgr.GetNumber(L, 3);
		GatewayHandler.RegisterPlayer(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Relogin(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// The enum is fetched as a pushed .NET object of type LoginModule.AccountType and unboxed,
		// not read with GetNumber like the other numeric arguments.
		LoginModule.AccountType arg0 = (LoginModule.AccountType)LuaScriptMgr.GetNetObject(L, 1, typeof(LoginModule.AccountType));
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		GatewayHandler.Relogin(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SwitchAccount(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GatewayHandler.SwitchAccount();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReqAuth(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		GatewayHandler.ReqAuth(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReqSendMobileCode(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		GatewayHandler.ReqSendMobileCode(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReqRegisterAccount(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		GatewayHandler.ReqRegisterAccount(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReqBindAccount(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		GatewayHandler.ReqBindAccount(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReqDisbandAccount(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		GatewayHandler.ReqDisbandAccount(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeServer(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The first argument is truncated the same way, so 12.6 becomes 12.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		GatewayHandler.ChangeServer(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryAccessGameParam(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		GatewayHandler.TryAccessGameParam(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBoardNotice(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GatewayHandler.GetBoardNotice();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReqPay(System.IntPtr L)
	{
		// Five positional arguments are required. Only the third is numeric and is truncated to
		// int.
		LuaScriptMgr.CheckArgsCount(L, 5);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		string arg3 = LuaScriptMgr.GetLuaString(L, 4);
		string arg4 = LuaScriptMgr.GetLuaString(L, 5);
		GatewayHandler.ReqPay(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRetPay(System.IntPtr L)
	{
		// OnRetPay is registered like the request methods, so Lua can call it directly with two
		// strings.
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		GatewayHandler.OnRetPay(arg0, arg1);
		return 0;
	}
}
