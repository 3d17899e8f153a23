/*
 * Exposes UILoadingManager to Lua scripts through ToLua. Register builds the Lua-side class table,
 * and every other method is a callback that Lua invokes with the raw state pointer. Each callback
 * reads its arguments from the Lua stack, calls or reads the matching C# member, pushes any
 * result, and returns how many values it pushed. Instance members expect the manager object at
 * stack index 1, while the static instance and Instance accessors read no object. Every callback
 * catches C# exceptions and turns them into Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class UILoadingManagerWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registrations, so every function and variable between
	/// them is attached to the UILoadingManager table, which names MonoBehaviour as its base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UILoadingManager), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("AddLoadFinishEvent", new LuaCSFunction(UILoadingManagerWrap.AddLoadFinishEvent));
		L.RegFunction("SetProgress", new LuaCSFunction(UILoadingManagerWrap.SetProgress));
		L.RegFunction("Reset", new LuaCSFunction(UILoadingManagerWrap.Reset));
		// Binds Lua's __eq so that == between two wrapped objects in Lua runs op_Equality below.
		L.RegFunction("__eq", new LuaCSFunction(UILoadingManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so reading mgr.field from Lua, or assigning to
		// it, dispatches to the get_ or set_ callback of the same name.
		L.RegVar("loadingSlider", new LuaCSFunction(UILoadingManagerWrap.get_loadingSlider), new LuaCSFunction(UILoadingManagerWrap.set_loadingSlider));
		L.RegVar("root", new LuaCSFunction(UILoadingManagerWrap.get_root), new LuaCSFunction(UILoadingManagerWrap.set_root));
		L.RegVar("loadingText", new LuaCSFunction(UILoadingManagerWrap.get_loadingText), new LuaCSFunction(UILoadingManagerWrap.set_loadingText));
		L.RegVar("fx", new LuaCSFunction(UILoadingManagerWrap.get_fx), new LuaCSFunction(UILoadingManagerWrap.set_fx));
		L.RegVar("versionText", new LuaCSFunction(UILoadingManagerWrap.get_versionText), new LuaCSFunction(UILoadingManagerWrap.set_versionText));
		L.RegVar("luaFunc", new LuaCSFunction(UILoadingManagerWrap.get_luaFunc), new LuaCSFunction(UILoadingManagerWrap.set_luaFunc));
		L.RegVar("instance", new LuaCSFunction(UILoadingManagerWrap.get_instance), new LuaCSFunction(UILoadingManagerWrap.set_instance));
		L.RegVar("hideDelayTime", new LuaCSFunction(UILoadingManagerWrap.get_hideDelayTime), new LuaCSFunction(UILoadingManagerWrap.set_hideDelayTime));
		L.RegVar("animationSpeed", new LuaCSFunction(UILoadingManagerWrap.get_animationSpeed), new LuaCSFunction(UILoadingManagerWrap.set_animationSpeed));
		// Instance is registered with a null setter, so it is read-only from Lua, unlike the
		// lowercase instance above, which can also be assigned.
		L.RegVar("Instance", new LuaCSFunction(UILoadingManagerWrap.get_Instance), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddLoadFinishEvent(IntPtr L)
	{
		int result;
		try
		{
			// Exactly two stack values are required, self and a Lua function; a wrong count or
			// type raises a Lua error before the manager is called.
			ToLua.CheckArgsCount(L, 2);
			UILoadingManager uILoadingManager = (UILoadingManager)ToLua.CheckObject(L, 1, typeof(UILoadingManager));
			LuaFunction func = ToLua.CheckLuaFunction(L, 2);
			uILoadingManager.AddLoadFinishEvent(func);
			// Returns 0 because nothing is pushed back to Lua.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetProgress(IntPtr L)
	{
		int result;
		try
		{
			// Overloads are resolved by hand. The stack size, which counts self, picks the
			// overload, and CheckTypes confirms the types from index 1 on. For example,
			// mgr:SetProgress(0.5) gives a count of 2 and the float-only overload, while
			// mgr:SetProgress("Loading", 0.5) gives 3 and the string-plus-float overload.
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(UILoadingManager), typeof(float)))
			{
				// ToObject needs no further check here because CheckTypes has already verified
				// index 1; lua_tonumber returns a double that is narrowed to float.
				UILoadingManager uILoadingManager = (UILoadingManager)ToLua.ToObject(L, 1);
				float progress = (float)LuaDLL.lua_tonumber(L, 2);
				uILoadingManager.SetProgress(progress);
				result = 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(UILoadingManager), typeof(string), typeof(float)))
			{
				UILoadingManager uILoadingManager = (UILoadingManager)ToLua.ToObject(L, 1);
				string desc = ToLua.ToString(L, 2);
				float progress = (float)LuaDLL.lua_tonumber(L, 3);
				uILoadingManager.SetProgress(desc, progress);
				result = 0;
			}
			else
			{
				// Any other count or type mix, such as a call with no progress value, ends in a
				// Lua error that names the method.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: UILoadingManager.SetProgress");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)ToLua.CheckObject(L, 1, typeof(UILoadingManager));
			uILoadingManager.Reset();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Compares through UnityEngine.Object's overloaded == operator, so a destroyed Unity object
	/// compares equal to nil. Neither side is type-checked, and a non-Unity object on either side
	/// makes the cast throw, which becomes a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			// Returns 1 for the single boolean pushed.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Field getters take self at index 1 without a type check. A wrong type fails in the cast, and
	/// a nil self reaches the field access as null and throws.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_loadingSlider(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.UI.Slider loadingSlider = uILoadingManager.loadingSlider;
			ToLua.Push(L, loadingSlider);
			result = 1;
		}
		catch (Exception e)
		{
			// When self was nil, the error reads as a Lua-style indexing error; otherwise the
			// exception's own message is passed on.
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index loadingSlider on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_root(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.GameObject @object = uILoadingManager.root;
			ToLua.Push(L, @object);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index root on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_loadingText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.UI.Text loadingText = uILoadingManager.loadingText;
			ToLua.Push(L, loadingText);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index loadingText on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fx(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.RectTransform fx = uILoadingManager.fx;
			ToLua.Push(L, fx);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index fx on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_versionText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.UI.Text versionText = uILoadingManager.versionText;
			ToLua.Push(L, versionText);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index versionText on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_luaFunc(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			LuaFunction luaFunc = uILoadingManager.luaFunc;
			ToLua.Push(L, luaFunc);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index luaFunc on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Static field getter: it reads nothing from the stack and pushes the current value of
	/// UILoadingManager.instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_instance(IntPtr L)
	{
		int result;
		try
		{
			ToLua.Push(L, UILoadingManager.instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hideDelayTime(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			float hideDelayTime = uILoadingManager.hideDelayTime;
			// The float is widened to double, the number type lua_pushnumber takes; the widening
			// is exact, so Lua sees the stored value unchanged.
			LuaDLL.lua_pushnumber(L, (double)hideDelayTime);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index hideDelayTime on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_animationSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			float animationSpeed = uILoadingManager.animationSpeed;
			LuaDLL.lua_pushnumber(L, (double)animationSpeed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index animationSpeed on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Reads the static Instance member, which has no Lua setter; what it yields is decided inside
	/// UILoadingManager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		int result;
		try
		{
			ToLua.Push(L, UILoadingManager.Instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Setters take self unchecked at index 1 like the getters, but they check the new value at
	/// index 2 against the field's type. Assigning a wrong type therefore raises a Lua error before
	/// the field changes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_loadingSlider(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.UI.Slider loadingSlider = (UnityEngine.UI.Slider)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.Slider));
			uILoadingManager.loadingSlider = loadingSlider;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index loadingSlider on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_root(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.GameObject root = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			uILoadingManager.root = root;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index root on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_loadingText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.UI.Text loadingText = (UnityEngine.UI.Text)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.Text));
			uILoadingManager.loadingText = loadingText;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index loadingText on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fx(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.RectTransform fx = (UnityEngine.RectTransform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.RectTransform));
			uILoadingManager.fx = fx;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index fx on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_versionText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			UnityEngine.UI.Text versionText = (UnityEngine.UI.Text)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.Text));
			uILoadingManager.versionText = versionText;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index versionText on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_luaFunc(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			// The value at index 2 is converted through CheckLuaFunction before the assignment, so
			// a value it rejects leaves luaFunc untouched.
			LuaFunction luaFunc = ToLua.CheckLuaFunction(L, 2);
			uILoadingManager.luaFunc = luaFunc;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index luaFunc on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Static field setter: the new value is read from index 2 and index 1 is left unread, so no
	/// manager object is involved. The assignment replaces UILoadingManager.instance for every
	/// later reader, including get_instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_instance(IntPtr L)
	{
		int result;
		try
		{
			UILoadingManager instance = (UILoadingManager)ToLua.CheckUnityObject(L, 2, typeof(UILoadingManager));
			UILoadingManager.instance = instance;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hideDelayTime(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			// luaL_checknumber raises a Lua error if index 2 is not a number. The double it
			// returns is narrowed to float, so 0.1 is stored as the nearest float, about
			// 0.100000001.
			float hideDelayTime = (float)LuaDLL.luaL_checknumber(L, 2);
			uILoadingManager.hideDelayTime = hideDelayTime;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index hideDelayTime on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_animationSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UILoadingManager uILoadingManager = (UILoadingManager)obj;
			float animationSpeed = (float)LuaDLL.luaL_checknumber(L, 2);
			uILoadingManager.animationSpeed = animationSpeed;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index animationSpeed on a nil value" : e.Message);
		}
		return result;
	}
}
