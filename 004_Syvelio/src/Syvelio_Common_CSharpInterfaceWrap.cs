/// <summary>
/// Exposes CSharpInterface to Lua: ChangeState (entering GameWorld on the gateway's login success) and
/// SendFromLua (a message body as a Lua string).
/// </summary>
public class Syvelio_Common_CSharpInterfaceWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Syvelio.Common.CSharpInterface), typeof(System.Object), null);
		L.RegFunction("ChangeState", ChangeState);
		L.RegFunction("SendFromLua", SendFromLua);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ChangeState(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Syvelio.GameState.GameStateEnum arg0 = (Syvelio.GameState.GameStateEnum)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.GameState.GameStateEnum));
			Syvelio.Common.CSharpInterface.ChangeState(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SendFromLua(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ushort arg0 = (ushort)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			byte[] arg1 = LuaInterface.ToLua.CheckByteBuffer(L, 2);
			Syvelio.Common.CSharpInterface.SendFromLua(arg0, new LuaInterface.LuaByteBuffer(arg1));
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
