/// <summary>
/// Publishes the UIBeat MonoBehaviour to Lua: two methods, the scale and beatSpeed fields, and the
/// equality and string metamethods. Register binds each Lua name to a static callback between
/// BeginClass and EndClass, with MonoBehaviour as base. Method callbacks check the argument count
/// and the type of each argument. Field getters and setters fetch the receiver without a type check
/// and report a nil receiver as "attempt to index ... on a nil value". Each callback turns a thrown
/// exception into a Lua error.
/// </summary>
public class UIBeatWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIBeat), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Beat", Beat);
		L.RegFunction("AutoBeat", AutoBeat);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Both fields are floats; the getters push them as Lua numbers and the setters narrow the
		// incoming doubles back to float.
		L.RegVar("scale", get_scale, set_scale);
		L.RegVar("beatSpeed", get_beatSpeed, set_beatSpeed);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Beat(System.IntPtr L)
	{
		try
		{
			// Beat takes only the component, supplied by Lua's colon syntax.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UIBeat uIBeat = (UIBeat)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIBeat));
			uIBeat.Beat();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AutoBeat(System.IntPtr L)
	{
		try
		{
			// Two arguments are expected: the UIBeat, and the flag passed to AutoBeat.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIBeat uIBeat = (UIBeat)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIBeat));
			// luaL_checkboolean reads index 2 as a bool.
			bool b = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			uIBeat.AutoBeat(b);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a non-Unity value throws at the cast and is reported
			// as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == makes a destroyed UIBeat compare equal to nil.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_scale(System.IntPtr L)
	{
		// Declared outside the try so the catch can tell whether the receiver was nil.
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UIBeat uIBeat = (UIBeat)obj;
			float n = uIBeat.scale;
			LuaInterface.LuaDLL.lua_pushnumber(L, n);
			return 1;
		}
		catch (System.Exception e)
		{
			// A nil receiver gives the "attempt to index scale" message; any other failure keeps
			// the exception's own text.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index scale on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_beatSpeed(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UIBeat uIBeat = (UIBeat)obj;
			float n = uIBeat.beatSpeed;
			LuaInterface.LuaDLL.lua_pushnumber(L, n);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index beatSpeed on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_scale(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UIBeat uIBeat = (UIBeat)obj;
			// The double from Lua is narrowed to float. 1.5 is stored exactly, while 0.1 becomes
			// about 0.100000001.
			float scale = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uIBeat.scale = scale;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index scale on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_beatSpeed(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UIBeat uIBeat = (UIBeat)obj;
			float beatSpeed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uIBeat.beatSpeed = beatSpeed;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index beatSpeed on a nil value");
		}
	}
}
