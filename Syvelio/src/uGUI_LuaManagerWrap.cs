/// <summary>
/// Exposes uGUI_LuaManager to Lua scripts through the ToLua binding layer. Register binds each
/// Lua-visible name to a static callback in this class. Each instance callback reads the manager
/// from Lua stack index 1 and its arguments from index 2 upward, converts them to C# types, calls
/// the matching manager method, pushes any result and returns how many values it pushed. Overloaded
/// methods are chosen at run time by argument count and per-slot type checks. A C# exception thrown
/// in a callback is caught and turned into a Lua error through toluaL_exception rather than left to
/// unwind across the native call boundary.
/// </summary>
public class uGUI_LuaManagerWrap
{
	/// <summary>
	/// Binds every callback in this class under a string name on the Lua class table. The string,
	/// not the C# method name, is what scripts call, so changing a string breaks every script using
	/// the old name even though the C# still compiles.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class table for uGUI_LuaManager with object as its base type. Every
		// RegFunction call for this type has to come after this call and before EndClass.
		L.BeginClass(typeof(uGUI_LuaManager), typeof(object), null);
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("createWindow", createWindow);
		L.RegFunction("CreateWindowAsync", CreateWindowAsync);
		L.RegFunction("findObject", findObject);
		L.RegFunction("findChild", findChild);
		L.RegFunction("findChilds", findChilds);
		L.RegFunction("findChildByPath", findChildByPath);
		L.RegFunction("TransFindChildByPath", TransFindChildByPath);
		L.RegFunction("luaToCSharpUIButtonClick", luaToCSharpUIButtonClick);
		L.RegFunction("SetRectTransformParent", SetRectTransformParent);
		L.RegFunction("CreateClickWrap", CreateClickWrap);
		L.RegFunction("luaToCSharpeScrollRectEvent", luaToCSharpeScrollRectEvent);
		L.RegFunction("luaToUnityUIEventDelegate", luaToUnityUIEventDelegate);
		L.RegFunction("Debug", Debug);
		L.RegFunction("DelegateLuaFunctionToUnityInvoke", DelegateLuaFunctionToUnityInvoke);
		L.RegFunction("DelegateLuaFunctionToUnityInvokeName", DelegateLuaFunctionToUnityInvokeName);
		L.RegFunction("RemoveDelegateLuaFunctionToUnityInovke", RemoveDelegateLuaFunctionToUnityInovke);
		L.RegFunction("AddLuaFunctionRepeateInvoke", AddLuaFunctionRepeateInvoke);
		L.RegFunction("getUICamera", getUICamera);
		L.RegFunction("CreateFlyAni", CreateFlyAni);
		L.RegFunction("CreateUnLockAni", CreateUnLockAni);
		L.RegFunction("PlayUIAnimationQueue", PlayUIAnimationQueue);
		L.RegFunction("luaToCSharpInputFieldValueChangeDelegate", luaToCSharpInputFieldValueChangeDelegate);
		L.RegFunction("ForceUpdateCanvases", ForceUpdateCanvases);
		L.RegFunction("SetSprite", SetSprite);
		L.RegFunction("SetSpriteRenderer", SetSpriteRenderer);
		L.RegFunction("AddRepeatFunction", AddRepeatFunction);
		L.RegFunction("RemoveRepeatFunction", RemoveRepeatFunction);
		L.RegFunction("SetGameObjectSize", SetGameObjectSize);
		L.RegFunction("SetUIPop", SetUIPop);
		L.RegFunction("AddButtonEffect", AddButtonEffect);
		L.RegFunction("SetAnimatorEnable", SetAnimatorEnable);
		L.RegFunction("SetAnimationEnable", SetAnimationEnable);
		L.RegFunction("SetMessageLinkText", SetMessageLinkText);
		L.RegFunction("InitFloatItemGroup", InitFloatItemGroup);
		L.RegFunction("AddFloatItem", AddFloatItem);
		L.RegFunction("AddItemFloatItem", AddItemFloatItem);
		L.RegFunction("LaunchFloatItem", LaunchFloatItem);
		L.RegFunction("SendMessageToLua", SendMessageToLua);
		L.RegFunction("StartCoroutineWaitUntil", StartCoroutineWaitUntil);
		// Lua builds an instance with uGUI_LuaManager.New(), which is routed to
		// _CreateuGUI_LuaManager rather than to a method of that name.
		L.RegFunction("New", _CreateuGUI_LuaManager);
		// Installs the __tostring metamethod, so calling tostring on a manager instance in Lua
		// goes through the shared ToLua helper instead of printing a raw userdata address.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Closes the table opened by BeginClass. A RegFunction placed after this line would not be
		// registered on this class.
		L.EndClass();
	}
	/// <summary>
	/// The MonoPInvokeCallback attribute lets this static method be handed to native Lua as a
	/// callback on ahead-of-time compiled platforms. Each callback below carries it for the same
	/// reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateuGUI_LuaManager(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the stack. The constructor takes none,
			// so New() gives 0 and creates an instance, while New(1) gives 1 and raises the error
			// below.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				uGUI_LuaManager obj = new uGUI_LuaManager();
				// PushObject pushes the new manager as a userdata, so Lua holds a reference to the
				// C# object rather than a copy of its fields.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error carrying this message, so a bad call fails inside
				// the calling script with a readable text.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: uGUI_LuaManager.New");
			}
		}
		catch (System.Exception e)
		{
			// Converts any C# exception into a Lua error. Without this catch, the exception would
			// try to unwind through native Lua frames.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetInstance(System.IntPtr L)
	{
		try
		{
			// GetInstance is static, so no self is expected and any argument at all is rejected
			// with a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// Returns whatever the manager's static GetInstance gives back. The result is pushed
			// with PushObject, so Lua receives the C# object itself.
			uGUI_LuaManager obj = uGUI_LuaManager.GetInstance();
			LuaInterface.ToLua.PushObject(L, obj);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createWindow(System.IntPtr L)
	{
		try
		{
			// The count of four includes the manager at index 1. For example,
			// mgr:createWindow(parent, a, b) passes mgr, parent, a and b; the colon syntax
			// supplies mgr.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			// CheckUnityObject raises a Lua error when slot 2 does not hold a GameObject.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			UnityEngine.GameObject o = obj.createWindow(arg0, arg1, arg2);
			// The created window is pushed as the single return value, which is why the callback
			// returns 1.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateWindowAsync(System.IntPtr L)
	{
		try
		{
			// Takes five slots, the last a Lua function. The callback returns 0, so the Lua caller
			// gets nothing back from this call itself.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			// CheckLuaFunction raises a Lua error if slot 5 is anything other than a function, for
			// example nil.
			LuaInterface.LuaFunction arg3 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
			obj.CreateWindowAsync(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int findObject(System.IntPtr L)
	{
		try
		{
			// Takes the manager plus one search string, read from slot 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = obj.findObject(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int findChild(System.IntPtr L)
	{
		try
		{
			// findChild has two overloads, chosen only by argument count: three slots mean
			// (GameObject, string), and four slots mean (Transform, string, bool).
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// CheckTypes tests the types of slots 1 to 3 in one pass. Because the types are
			// confirmed here, the branch can read them with the unchecked ToObject and ToString
			// calls.
			if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.GameObject), typeof(string)))
			{
				uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 2);
				string arg1 = LuaInterface.ToLua.ToString(L, 3);
				UnityEngine.Transform o = obj.findChild(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Four arguments are matched only when slot 2 is a Transform. Passing a GameObject
				// together with a bool falls through to the error below.
				if (num == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.Transform), typeof(string), typeof(bool)))
				{
					uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
					UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
					string arg1 = LuaInterface.ToLua.ToString(L, 3);
					// Slot 4 has already passed the bool type check, so lua_toboolean reads the
					// actual true or false value.
					bool arg2 = LuaInterface.LuaDLL.lua_toboolean(L, 4);
					UnityEngine.Transform o = obj.findChild(arg0, arg1, arg2);
					LuaInterface.ToLua.Push(L, o);
					return 1;
				}
			}
			// Reached whenever neither overload matched. For example, mgr:findChild(go) has two
			// slots and hits this error.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: uGUI_LuaManager.findChild");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int findChilds(System.IntPtr L)
	{
		try
		{
			// Takes the manager, a Transform and a boolean, in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			// luaL_checkboolean requires an actual Lua boolean in slot 3, so passing nil or a
			// number raises an error rather than being coerced.
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			System.Collections.ArrayList o = obj.findChilds(arg0, arg1);
			// The ArrayList is pushed as a C# object. Lua scripts therefore work with the C# list
			// through the binding, not with a native Lua table.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int findChildByPath(System.IntPtr L)
	{
		try
		{
			// Same argument shape as findChildByPath below: the manager, a root GameObject and a
			// path string.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			// The found GameObject is returned as the only value pushed.
			UnityEngine.GameObject o = obj.findChildByPath(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int TransFindChildByPath(System.IntPtr L)
	{
		try
		{
			// Takes the same three slots as findChildByPath; only the manager method that is
			// called differs.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			UnityEngine.GameObject o = obj.TransFindChildByPath(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int luaToCSharpUIButtonClick(System.IntPtr L)
	{
		try
		{
			// There are four overloads, told apart by count and by the type in each slot:
			// (GameObject, function), (Transform, string, function), (GameObject, string,
			// function) and (Transform, string, function, bool).
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.GameObject), typeof(LuaInterface.LuaFunction)))
			{
				uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.ToLuaFunction(L, 3);
				obj.luaToCSharpUIButtonClick(arg0, arg1);
				return 0;
			}
			else
			{
				// The two four-slot forms differ only in slot 2. For example,
				// mgr:luaToCSharpUIButtonClick(tr, "Btn", fn) with a Transform in slot 2 takes
				// this branch, and the same call with a GameObject takes the next one.
				if (num == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.Transform), typeof(string), typeof(LuaInterface.LuaFunction)))
				{
					uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
					UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
					string arg1 = LuaInterface.ToLua.ToString(L, 3);
					LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.ToLuaFunction(L, 4);
					obj.luaToCSharpUIButtonClick(arg0, arg1, arg2);
					return 0;
				}
				else
				{
					if (num == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.GameObject), typeof(string), typeof(LuaInterface.LuaFunction)))
					{
						uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
						UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 2);
						string arg1 = LuaInterface.ToLua.ToString(L, 3);
						LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.ToLuaFunction(L, 4);
						obj.luaToCSharpUIButtonClick(arg0, arg1, arg2);
						return 0;
					}
					else
					{
						// The five-slot form is only available with a Transform in slot 2. A
						// GameObject with an extra bool matches no branch.
						if (num == 5 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.Transform), typeof(string), typeof(LuaInterface.LuaFunction), typeof(bool)))
						{
							uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
							UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
							string arg1 = LuaInterface.ToLua.ToString(L, 3);
							LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.ToLuaFunction(L, 4);
							// The bool in slot 5 has already passed the type check, so its real
							// value is forwarded.
							bool arg3 = LuaInterface.LuaDLL.lua_toboolean(L, 5);
							obj.luaToCSharpUIButtonClick(arg0, arg1, arg2, arg3);
							return 0;
						}
					}
				}
			}
			// Raised when none of the four overloads matched the given count and types.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: uGUI_LuaManager.luaToCSharpUIButtonClick");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetRectTransformParent(System.IntPtr L)
	{
		try
		{
			// Takes two GameObjects; slot 2 and slot 3 are passed to the manager in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			obj.SetRectTransformParent(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateClickWrap(System.IntPtr L)
	{
		try
		{
			// Arguments are a string, a GameObject and a Lua function, in slots 2 to 4.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			// The ButtonClickedEvent built by the manager is handed back to Lua as a C# object, so
			// a script can keep it and use it later.
			UnityEngine.UI.Button.ButtonClickedEvent o = obj.CreateClickWrap(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int luaToCSharpeScrollRectEvent(System.IntPtr L)
	{
		try
		{
			// Takes a GameObject and a Lua function; the callback pushes no result.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			obj.luaToCSharpeScrollRectEvent(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int luaToUnityUIEventDelegate(System.IntPtr L)
	{
		try
		{
			// Takes a GameObject, a string and a Lua function, in slots 2 to 4.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			obj.luaToUnityUIEventDelegate(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Debug(System.IntPtr L)
	{
		try
		{
			// Forwards a single string from Lua to the manager's Debug method.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.Debug(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DelegateLuaFunctionToUnityInvoke(System.IntPtr L)
	{
		try
		{
			// Takes a Lua function and a number.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			// luaL_checknumber yields a double, and the cast narrows it to float. For example, 0.1
			// becomes the nearest float value, not the exact double.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.DelegateLuaFunctionToUnityInvoke(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DelegateLuaFunctionToUnityInvokeName(System.IntPtr L)
	{
		try
		{
			// Like the method above, with a name string added in slot 4.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			obj.DelegateLuaFunctionToUnityInvokeName(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveDelegateLuaFunctionToUnityInovke(System.IntPtr L)
	{
		try
		{
			// Takes a Lua function and a string, in slots 2 and 3.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.RemoveDelegateLuaFunctionToUnityInovke(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddLuaFunctionRepeateInvoke(System.IntPtr L)
	{
		try
		{
			// Takes only the Lua function in slot 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.AddLuaFunctionRepeateInvoke(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getUICamera(System.IntPtr L)
	{
		try
		{
			// Only the manager is expected; the camera it returns is pushed as the result.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.Camera o = obj.getUICamera();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateFlyAni(System.IntPtr L)
	{
		try
		{
			// Seven slots: the manager, four strings, a color and a Lua function.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			string arg3 = LuaInterface.ToLua.CheckString(L, 5);
			// The color is read with ToColor, the only argument in this method not read through a
			// Check call.
			UnityEngine.Color arg4 = LuaInterface.ToLua.ToColor(L, 6);
			LuaInterface.LuaFunction arg5 = LuaInterface.ToLua.CheckLuaFunction(L, 7);
			obj.CreateFlyAni(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateUnLockAni(System.IntPtr L)
	{
		try
		{
			// Takes a GameObject and two numbers, each narrowed from double to float.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.CreateUnLockAni(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayUIAnimationQueue(System.IntPtr L)
	{
		try
		{
			// Only the manager is expected; nothing is returned to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			obj.PlayUIAnimationQueue();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int luaToCSharpInputFieldValueChangeDelegate(System.IntPtr L)
	{
		try
		{
			// Takes a GameObject and a Lua function.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			obj.luaToCSharpInputFieldValueChangeDelegate(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ForceUpdateCanvases(System.IntPtr L)
	{
		try
		{
			// Only the manager is expected; nothing is returned to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			obj.ForceUpdateCanvases();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSprite(System.IntPtr L)
	{
		try
		{
			// Both overloads take three slots, so the choice rests on slot 2 alone: an Image
			// matches the first branch, a GameObject the second, and anything else falls to the
			// error.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.UI.Image), typeof(string)))
			{
				uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.ToObject(L, 2);
				string arg1 = LuaInterface.ToLua.ToString(L, 3);
				obj.SetSprite(arg0, arg1);
				return 0;
			}
			else
			{
				// Checked only after the Image test has failed, so an Image in slot 2 is never
				// sent to the GameObject overload.
				if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.GameObject), typeof(string)))
				{
					uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
					UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 2);
					string arg1 = LuaInterface.ToLua.ToString(L, 3);
					obj.SetSprite(arg0, arg1);
					return 0;
				}
			}
			// Raised for a wrong count or for a slot 2 that is neither an Image nor a GameObject.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: uGUI_LuaManager.SetSprite");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSpriteRenderer(System.IntPtr L)
	{
		try
		{
			// Same dispatch shape as SetSprite: three slots, with slot 2 tested first as a
			// SpriteRenderer and then as a GameObject.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.SpriteRenderer), typeof(string)))
			{
				uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.SpriteRenderer arg0 = (UnityEngine.SpriteRenderer)LuaInterface.ToLua.ToObject(L, 2);
				string arg1 = LuaInterface.ToLua.ToString(L, 3);
				obj.SetSpriteRenderer(arg0, arg1);
				return 0;
			}
			else
			{
				if (num == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(UnityEngine.GameObject), typeof(string)))
				{
					uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
					UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 2);
					string arg1 = LuaInterface.ToLua.ToString(L, 3);
					obj.SetSpriteRenderer(arg0, arg1);
					return 0;
				}
			}
			// Raised when slot 2 is neither a SpriteRenderer nor a GameObject, or when the count
			// is not three.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: uGUI_LuaManager.SetSpriteRenderer");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddRepeatFunction(System.IntPtr L)
	{
		try
		{
			// Five slots: the manager, a string, a number read as float, a Lua function and a
			// number read as int.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			// The cast to int drops the fractional part, moving toward zero. For example, 2.9
			// becomes 2 and -1.5 becomes -1.
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			bool o = obj.AddRepeatFunction(arg0, arg1, arg2, arg3);
			// The bool from the manager is pushed as a Lua boolean, giving the script one return
			// value.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveRepeatFunction(System.IntPtr L)
	{
		try
		{
			// Takes the same string that was passed as the first argument of AddRepeatFunction.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.RemoveRepeatFunction(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetGameObjectSize(System.IntPtr L)
	{
		try
		{
			// Takes a GameObject and two numbers, each narrowed to float.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.SetGameObjectSize(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetUIPop(System.IntPtr L)
	{
		try
		{
			// Slot 2 is a number and slot 3 a GameObject, in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			// The number is truncated to int. For example, 3.7 becomes 3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			obj.SetUIPop(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddButtonEffect(System.IntPtr L)
	{
		try
		{
			// Takes only the target GameObject.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.AddButtonEffect(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetAnimatorEnable(System.IntPtr L)
	{
		try
		{
			// luaL_checkboolean in slot 3 means the flag must be a real Lua boolean, not nil or a
			// number.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			obj.SetAnimatorEnable(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetAnimationEnable(System.IntPtr L)
	{
		try
		{
			// Same argument shape as SetAnimatorEnable above.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			obj.SetAnimationEnable(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetMessageLinkText(System.IntPtr L)
	{
		try
		{
			// Takes a GameObject and a text string.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.SetMessageLinkText(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitFloatItemGroup(System.IntPtr L)
	{
		try
		{
			// Five slots call the overload with one Lua function; six slots add a second function
			// in slot 6.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 5 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(string), typeof(int), typeof(UnityEngine.GameObject), typeof(LuaInterface.LuaFunction)))
			{
				uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
				string arg0 = LuaInterface.ToLua.ToString(L, 2);
				// Slot 3 has already passed the int type check, and lua_tonumber followed by the
				// cast truncates any fraction toward zero.
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 4);
				LuaInterface.LuaFunction arg3 = LuaInterface.ToLua.ToLuaFunction(L, 5);
				obj.InitFloatItemGroup(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				if (num == 6 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(uGUI_LuaManager), typeof(string), typeof(int), typeof(UnityEngine.GameObject), typeof(LuaInterface.LuaFunction), typeof(LuaInterface.LuaFunction)))
				{
					uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.ToObject(L, 1);
					string arg0 = LuaInterface.ToLua.ToString(L, 2);
					int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
					UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 4);
					LuaInterface.LuaFunction arg3 = LuaInterface.ToLua.ToLuaFunction(L, 5);
					LuaInterface.LuaFunction arg4 = LuaInterface.ToLua.ToLuaFunction(L, 6);
					obj.InitFloatItemGroup(arg0, arg1, arg2, arg3, arg4);
					return 0;
				}
			}
			// Raised when the count is not five or six, or when any slot fails its type check.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: uGUI_LuaManager.InitFloatItemGroup");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddFloatItem(System.IntPtr L)
	{
		try
		{
			// Takes a string and a GameObject.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			obj.AddFloatItem(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddItemFloatItem(System.IntPtr L)
	{
		try
		{
			// Takes two strings.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.AddItemFloatItem(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LaunchFloatItem(System.IntPtr L)
	{
		try
		{
			// Takes a single string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.LaunchFloatItem(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SendMessageToLua(System.IntPtr L)
	{
		try
		{
			// The count includes the manager and the name, and there is no fixed count check, so
			// any number of extra arguments is accepted.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Collects every argument from slot 3 onward into an object array. For example,
			// mgr:SendMessageToLua("evt", 1, "x") gives a count of 4, so the array holds 2 items,
			// and a call with only the name gives count - 2 = 0 items.
			object[] arg1 = LuaInterface.ToLua.ToParamsObject(L, 3, count - 2);
			obj.SendMessageToLua(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StartCoroutineWaitUntil(System.IntPtr L)
	{
		try
		{
			// Exactly three slots are required: the manager, a condition and an action.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uGUI_LuaManager obj = (uGUI_LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(uGUI_LuaManager));
			System.Func<bool> arg0 = null;
			// Slot 2 may be either a raw Lua function or an existing C# Func<bool> delegate;
			// lua_type tells them apart.
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L,  2);
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				// When slot 2 is not a Lua function, it must already be a Func<bool> object.
				// CheckObject raises a Lua error for anything else.
				arg0 = (System.Func<bool>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Func<bool>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// A Lua function is wrapped through DelegateFactory into a Func<bool>. The as cast
				// yields null if the factory returns a delegate of another type.
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Func<bool>), func) as System.Func<bool>;
			}
			System.Action arg1 = null;
			// Slot 3 is handled the same way as slot 2, but as an Action.
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L,  3);
			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (System.Action)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
				arg1 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}
			// Both delegates are built before the manager is called, so an invalid slot 3 raises
			// its error before anything is started.
			obj.StartCoroutineWaitUntil(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
