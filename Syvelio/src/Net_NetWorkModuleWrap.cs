/*
 * Exposes Net.NetWorkModule to Lua scripts through the LuaInterface binding layer. Register builds
 * one table of callable methods and one of field accessors, then hands both to
 * LuaScriptMgr.RegisterLib under the name "Net.NetWorkModule". Each static callback reads its
 * arguments from the Lua stack of L, converts them to .NET types, forwards the call to the module
 * and returns how many values it pushed back. Instance accessors find the target object in stack
 * slot 1, and setters read the new value from slot 3. Lua functions passed as callbacks are
 * wrapped in delegates that call back into Lua when the module invokes them.
 */
using System;
using LuaInterface;

public class Net_NetWorkModuleWrap
{
	public Net_NetWorkModuleWrap()
	{
	}

	/// <summary>
	/// Cached once so GetClassType can push the same Type object on every call.
	/// </summary>
	static Type classType = typeof(Net.NetWorkModule);

	public static void Register(IntPtr L)
	{
		// The string in each entry is the name Lua code uses, so renaming one breaks existing
		// scripts even if the C# method keeps its name; "New" is routed to the constructor
		// wrapper.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("AsyncConnectToServer", AsyncConnectToServer),
			new LuaMethod("RegisterMsg", RegisterMsg),
			new LuaMethod("DeRegisterMsg", DeRegisterMsg),
			new LuaMethod("RegisterBlockingMsg", RegisterBlockingMsg),
			new LuaMethod("SendFromLua", SendFromLua),
			new LuaMethod("ReceiveViaLua", ReceiveViaLua),
			new LuaMethod("RebootClient", RebootClient),
			new LuaMethod("Send", Send),
			new LuaMethod("SendImmediate", SendImmediate),
			new LuaMethod("Update", Update),
			new LuaMethod("DisConnect", DisConnect),
			new LuaMethod("OnDestroy", OnDestroy),
            new LuaMethod("New", _CreateNet_NetWorkModule),
			new LuaMethod("GetClassType", GetClassType),
		};

		// A null setter makes the field read-only from Lua. luaMessageID, rebootMessageID and
		// Instance are read from the type itself, so their getters never look at the stack.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("luaMessageID", get_luaMessageID, null),
			new LuaField("rebootMessageID", get_rebootMessageID, null),
			new LuaField("isReconnect", get_isReconnect, set_isReconnect),
			new LuaField("isConnecting", get_isConnecting, set_isConnecting),
			new LuaField("reSendQueue", get_reSendQueue, set_reSendQueue),
			new LuaField("currentSocket", get_currentSocket, set_currentSocket),
			new LuaField("Instance", get_Instance, null),
		};

		// The base type is object, so Lua sees no inherited members beyond those listed above.
		LuaScriptMgr.RegisterLib(L, "Net.NetWorkModule", typeof(Net.NetWorkModule), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNet_NetWorkModule(IntPtr L)
	{
		// Only the parameterless form is accepted: New() pushes a fresh module and returns 1,
		// while New(x) with any argument raises a Lua error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Net.NetWorkModule obj = new Net.NetWorkModule();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Net.NetWorkModule.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_luaMessageID(IntPtr L)
	{
		// Static value, so no instance check is needed and the stack arguments are ignored.
		LuaScriptMgr.Push(L, Net.NetWorkModule.luaMessageID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rebootMessageID(IntPtr L)
	{
		LuaScriptMgr.Push(L, Net.NetWorkModule.rebootMessageID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isReconnect(IntPtr L)
	{
		// Slot 1 holds the indexed object. When it does not resolve to a module, a Lua table means
		// the key is not a known member, and anything else means Lua indexed a nil value.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				// luaL_error raises a Lua error instead of returning normally, which is what keeps
				// the obj dereference below from running with a null obj.
				LuaDLL.luaL_error(L, "unknown member name isReconnect");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isReconnect on a nil value");
			}
		}

		// Push is used for value types; the reference-typed fields below use PushObject instead.
		LuaScriptMgr.Push(L, obj.isReconnect);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isConnecting(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isConnecting");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isConnecting on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isConnecting);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_reSendQueue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name reSendQueue");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index reSendQueue on a nil value");
			}
		}

		// The queue itself is pushed, not a copy, so Lua code holding it sees later changes the
		// module makes.
		LuaScriptMgr.PushObject(L, obj.reSendQueue);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentSocket(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name currentSocket");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index currentSocket on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.currentSocket);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		// Static singleton, pushed as an object reference without checking the stack.
		LuaScriptMgr.PushObject(L, Net.NetWorkModule.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isReconnect(IntPtr L)
	{
		// Setters run as __newindex(object, key, value), so the object is in slot 1 and the
		// assigned value in slot 3.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isReconnect");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isReconnect on a nil value");
			}
		}

		// The Lua value in slot 3 is read with GetBoolean and stored directly.
		obj.isReconnect = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isConnecting(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isConnecting");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isConnecting on a nil value");
			}
		}

		obj.isConnecting = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_reSendQueue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name reSendQueue");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index reSendQueue on a nil value");
			}
		}

		// The value is requested as Queue<Net.UMessage> and then cast, so anything of another type
		// fails at this line.
		obj.reSendQueue = (System.Collections.Generic.Queue<Net.UMessage>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Queue<Net.UMessage>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currentSocket(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name currentSocket");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index currentSocket on a nil value");
			}
		}

		// Same lookup-and-cast pattern as reSendQueue, here for the current Net.USocket.
		obj.currentSocket = (Net.USocket)LuaScriptMgr.GetNetObject(L, 3, typeof(Net.USocket));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AsyncConnectToServer(IntPtr L)
	{
		// Five slots are expected: self, endpoint, socket type and two callbacks.
		LuaScriptMgr.CheckArgsCount(L, 5);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		System.Net.IPEndPoint arg0 = (System.Net.IPEndPoint)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Net.IPEndPoint));
		// The enum argument comes back as a boxed object and is turned into Net.USocketType
		// through int.
		Net.USocketType arg1 = (Net.USocketType)(int)LuaScriptMgr.GetNetObject(L, 3, typeof(Net.USocketType));
		Net.OnSocketCallback arg2 = null;
		LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

		// A non-function value in slot 4 is taken as an already built delegate, and only a real
		// Lua function gets wrapped.
		if (funcType4 != LuaTypes.LUA_TFUNCTION)
		{
			 arg2 = (Net.OnSocketCallback)LuaScriptMgr.GetNetObject(L, 4, typeof(Net.OnSocketCallback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			// The wrapper calls the Lua function with no arguments and discards any result.
			arg2 = () =>
			{
				func.Call();
			};
		}

		// Slot 5 goes through the same choice between delegate object and Lua function as slot 4.
		Net.OnSocketCallback arg3 = null;
		LuaTypes funcType5 = LuaDLL.lua_type(L, 5);

		if (funcType5 != LuaTypes.LUA_TFUNCTION)
		{
			 arg3 = (Net.OnSocketCallback)LuaScriptMgr.GetNetObject(L, 5, typeof(Net.OnSocketCallback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
			arg3 = () =>
			{
				func.Call();
			};
		}

		// Both callbacks are handed over here and are only run later, when the module invokes
		// them.
		obj.AsyncConnectToServer(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterMsg(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		// Lua numbers arrive as double and are cast to ushort, so an id passed as 12.0 becomes 12
		// and any fraction is dropped.
		ushort arg0 = (ushort)LuaScriptMgr.GetNumber(L, 2);
		Net.OnMessageCallback arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (Net.OnMessageCallback)LuaScriptMgr.GetNetObject(L, 3, typeof(Net.OnMessageCallback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			// The wrapper captures L from this call. BeginPCall records the stack top, the
			// received message is pushed as the single argument, PCall runs the function with 1
			// argument, and EndPCall restores the stack to the recorded top.
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.RegisterMsg(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DeRegisterMsg(IntPtr L)
	{
		// Two slots: self and the message id whose handler is removed.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		ushort arg0 = (ushort)LuaScriptMgr.GetNumber(L, 2);
		obj.DeRegisterMsg(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterBlockingMsg(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		// Both ushort ids come from numeric slots 2 and 3 and are truncated the same way as in
		// RegisterMsg.
		ushort arg0 = (ushort)LuaScriptMgr.GetNumber(L, 2);
		ushort arg1 = (ushort)LuaScriptMgr.GetNumber(L, 3);
		obj.RegisterBlockingMsg(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendFromLua(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		ushort arg0 = (ushort)LuaScriptMgr.GetNumber(L, 2);
		// Slot 3 is read as a LuaStringBuffer rather than as a .NET string.
		LuaStringBuffer arg1 = LuaScriptMgr.GetStringBuffer(L, 3);
		obj.SendFromLua(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReceiveViaLua(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		// The message in slot 2 must already be a Net.UMessage object created on the .NET side.
		Net.UMessage arg0 = (Net.UMessage)LuaScriptMgr.GetNetObject(L, 2, typeof(Net.UMessage));
		obj.ReceiveViaLua(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RebootClient(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		// Reads the message from slot 2 with the same lookup as ReceiveViaLua before passing it to
		// RebootClient.
		Net.UMessage arg0 = (Net.UMessage)LuaScriptMgr.GetNetObject(L, 2, typeof(Net.UMessage));
		obj.RebootClient(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		Net.UMessage arg0 = (Net.UMessage)LuaScriptMgr.GetNetObject(L, 2, typeof(Net.UMessage));
		// Send takes a third slot, a boolean flag passed straight through; SendImmediate below
		// takes only the message.
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.Send(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendImmediate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		Net.UMessage arg0 = (Net.UMessage)LuaScriptMgr.GetNetObject(L, 2, typeof(Net.UMessage));
		obj.SendImmediate(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		// Update takes only self; the wrapper forwards the call and pushes nothing back.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		obj.Update();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DisConnect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		// DisConnect takes only self and returns nothing to Lua.
		obj.DisConnect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDestroy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Net.NetWorkModule obj = (Net.NetWorkModule)LuaScriptMgr.GetNetObjectSelf(L, 1, "Net.NetWorkModule");
		// OnDestroy takes only self and returns nothing to Lua.
		obj.OnDestroy();
		return 0;
	}

}
