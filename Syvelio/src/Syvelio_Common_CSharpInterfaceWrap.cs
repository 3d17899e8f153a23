/// <summary>
/// Exposes every public static of CSharpInterface, the entry points the game's Lua calls: state changes,
/// fort areas, messages to the gateway, account, notice, pay, QR code, album, clipboard, server id,
/// Atlantis, loading, screen alert and quality.
/// </summary>
public class Syvelio_Common_CSharpInterfaceWrap
{
	/// <summary>
	/// Binds the static methods of CSharpInterface into the Lua state under the Lua names given as
	/// strings. Changing a string changes the name Lua scripts must call, while the C# callback
	/// name stays private to this class.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class table for CSharpInterface with System.Object as base, and every
		// RegFunction below goes into that table until EndClass closes it.
		L.BeginClass(typeof(Syvelio.Common.CSharpInterface), typeof(System.Object), null);
		L.RegFunction("ChangeState", ChangeState);
		L.RegFunction("UpdateFortArea", UpdateFortArea);
		L.RegFunction("RemoveFortArea", RemoveFortArea);
		L.RegFunction("UpdateUserAllianceID", UpdateUserAllianceID);
		L.RegFunction("SendFromLua", SendFromLua);
		L.RegFunction("RegisterPlayer", RegisterPlayer);
		L.RegFunction("SwitchAccount", SwitchAccount);
		L.RegFunction("Relogin", Relogin);
		L.RegFunction("GetBoardNotice", GetBoardNotice);
		L.RegFunction("ReqPay", ReqPay);
		L.RegFunction("CreateQRCode", CreateQRCode);
		L.RegFunction("SaveToPhotosAlbum", SaveToPhotosAlbum);
		L.RegFunction("CopyTextToClipboard", CopyTextToClipboard);
		L.RegFunction("GetGameServerId", GetGameServerId);
		L.RegFunction("CreateAtlantisWorld", CreateAtlantisWorld);
		L.RegFunction("loadGameObject", loadGameObject);
		L.RegFunction("ReadLuaBufferFile", ReadLuaBufferFile);
		L.RegFunction("EnableScreenAlert", EnableScreenAlert);
		L.RegFunction("GetQualityLevel", GetQualityLevel);
		L.RegFunction("SetQualityLevel", SetQualityLevel);
		// Gives the class table a __tostring metamethod, so Lua's tostring on this class uses the
		// shared ToLua converter.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Closes the class, so registrations made after this line would no longer go into the
		// CSharpInterface table.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback so it can be handed to the Lua
	/// runtime on ahead-of-time compiled platforms such as IL2CPP, and each wrapper here carries
	/// it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ChangeState(System.IntPtr L)
	{
		// Each wrapper has the same shape: it checks the arguments on the Lua stack, calls the C#
		// method, pushes any result and returns the count of values pushed. That count is 0 for
		// void calls and 1 when a value comes back.
		try
		{
			// Raises an error unless exactly one argument was passed, and Lua stack slots are
			// counted from 1.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject accepts only a value convertible to GameStateEnum and rejects any other
			// type with an error.
			Syvelio.GameState.GameStateEnum arg0 = (Syvelio.GameState.GameStateEnum)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.GameState.GameStateEnum));
			Syvelio.Common.CSharpInterface.ChangeState(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			// Turns a .NET exception into a Lua error instead of letting it unwind through the
			// native Lua call, and returns what that error path gives back.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateFortArea(System.IntPtr L)
	{
		try
		{
			// Fort area updates take six numbers, so passing five or seven fails here before
			// anything reaches CSharpInterface.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			// luaL_checknumber yields a double, and the cast to int drops any fraction, so 12.9
			// from Lua arrives as 12.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			// The second value is read as uint with the same truncation, so 7.5 becomes 7.
			uint arg1 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			Syvelio.Common.CSharpInterface.UpdateFortArea(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveFortArea(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			Syvelio.Common.CSharpInterface.RemoveFortArea(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateUserAllianceID(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The alliance id arrives as a Lua number and is truncated to int before the call.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			Syvelio.Common.CSharpInterface.UpdateUserAllianceID(arg0);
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
			// The first number is narrowed to ushort after its fraction is dropped.
			ushort arg0 = (ushort)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			// CheckByteBuffer reads the second argument as a byte array.
			byte[] arg1 = LuaInterface.ToLua.CheckByteBuffer(L, 2);
			// The bytes are wrapped in a new LuaByteBuffer because that is the parameter type
			// SendFromLua takes.
			Syvelio.Common.CSharpInterface.SendFromLua(arg0, new LuaInterface.LuaByteBuffer(arg1));
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterPlayer(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// The second argument is narrowed to byte and the third to uint, each after losing any
			// fraction.
			byte arg1 = (byte)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uint arg2 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			Syvelio.Common.CSharpInterface.RegisterPlayer(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SwitchAccount(System.IntPtr L)
	{
		try
		{
			// Zero-argument calls still check the count. These statics are called with a dot from
			// Lua, and a colon call would pass the class table as an extra first argument and fail
			// this check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Syvelio.Common.CSharpInterface.SwitchAccount();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Relogin(System.IntPtr L)
	{
		try
		{
			// Relogin takes exactly two arguments, and both are read as strings.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Syvelio.Common.CSharpInterface.Relogin(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBoardNotice(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Syvelio.Common.CSharpInterface.GetBoardNotice();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReqPay(System.IntPtr L)
	{
		try
		{
			// Payment requests take five arguments in a fixed order: two strings, a number
			// truncated to int, then two more strings.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string arg3 = LuaInterface.ToLua.CheckString(L, 4);
			string arg4 = LuaInterface.ToLua.CheckString(L, 5);
			Syvelio.Common.CSharpInterface.ReqPay(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateQRCode(System.IntPtr L)
	{
		try
		{
			// There is no fixed count check here; the number of arguments on the stack picks which
			// CreateQRCode overload runs.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Two arguments are the text and the RawImage, and the Texture2D result is pushed
			// back, so Lua receives one return value.
			if (count == 2)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				UnityEngine.UI.RawImage arg1 = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.RawImage));
				UnityEngine.Texture2D o = Syvelio.Common.CSharpInterface.CreateQRCode(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				// Three arguments add a Texture2D at slot 3, so a call such as CreateQRCode(text,
				// image, tex) reaches the three-parameter overload.
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				UnityEngine.UI.RawImage arg1 = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.RawImage));
				UnityEngine.Texture2D arg2 = (UnityEngine.Texture2D)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Texture2D));
				UnityEngine.Texture2D o = Syvelio.Common.CSharpInterface.CreateQRCode(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				// Four arguments add an int at slot 4, truncated from the Lua number.
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				UnityEngine.UI.RawImage arg1 = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.RawImage));
				UnityEngine.Texture2D arg2 = (UnityEngine.Texture2D)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Texture2D));
				int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.Texture2D o = Syvelio.Common.CSharpInterface.CreateQRCode(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5)
			{
				// Five arguments add a second int at slot 5, and this is the longest form
				// accepted.
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				UnityEngine.UI.RawImage arg1 = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.RawImage));
				UnityEngine.Texture2D arg2 = (UnityEngine.Texture2D)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Texture2D));
				int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				UnityEngine.Texture2D o = Syvelio.Common.CSharpInterface.CreateQRCode(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			// Any other count, such as one or six arguments, falls through to a Lua error that
			// names the method, and no overload is called.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Syvelio.Common.CSharpInterface.CreateQRCode");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SaveToPhotosAlbum(System.IntPtr L)
	{
		try
		{
			// Two arguments: a Texture2D, then a string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Texture2D));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			// The string returned by SaveToPhotosAlbum is pushed as the single Lua result.
			string o = Syvelio.Common.CSharpInterface.SaveToPhotosAlbum(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CopyTextToClipboard(System.IntPtr L)
	{
		try
		{
			// Takes one string argument and returns nothing to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Syvelio.Common.CSharpInterface.CopyTextToClipboard(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetGameServerId(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string o = Syvelio.Common.CSharpInterface.GetGameServerId();
			// The server id string is the only value pushed.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateAtlantisWorld(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckLuaTable hands CSharpInterface a LuaTable reference to the table Lua passed,
			// not a copy of its fields.
			LuaInterface.LuaTable arg0 = LuaInterface.ToLua.CheckLuaTable(L, 1);
			Syvelio.Common.CSharpInterface.CreateAtlantisWorld(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int loadGameObject(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			UnityEngine.GameObject o = Syvelio.Common.CSharpInterface.loadGameObject(arg0);
			// Push returns the loaded GameObject to Lua as a Unity object.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReadLuaBufferFile(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			LuaInterface.LuaByteBuffer o = Syvelio.Common.CSharpInterface.ReadLuaBufferFile(arg0);
			// The LuaByteBuffer result goes back through the Push overload for LuaByteBuffer.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int EnableScreenAlert(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// luaL_checkboolean reads slot 1 as a boolean.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 1);
			Syvelio.Common.CSharpInterface.EnableScreenAlert(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetQualityLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			int o = Syvelio.Common.CSharpInterface.GetQualityLevel();
			// lua_pushinteger returns the quality level to Lua as an integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetQualityLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The level is truncated to int, so 2.0 or 2.6 from Lua both select level 2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			Syvelio.Common.CSharpInterface.SetQualityLevel(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
