/// <summary>
/// Exposes the uTweener component to Lua through the LuaInterface binding layer. Register opens a
/// class entry whose base is MonoBehaviour and maps each Lua-visible method and property name to a
/// static callback in this class. Every callback follows the same pattern: it reads its arguments
/// from the Lua stack at L, calls the matching uTweener member, pushes any result, and returns how
/// many values it pushed. An exception raised while checking arguments or running the member is
/// caught and passed to toluaL_exception, whose return value becomes the callback's result. The
/// callbacks keep no state of their own; tween state lives in the uTweener instances and in the
/// static current member.
/// </summary>
public class uTweenerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call below attaches to the class entry opened here, so they
		// must stay between this call and EndClass; MonoBehaviour is named as the base type of the
		// Lua class.
		L.BeginClass(typeof(uTweener), typeof(UnityEngine.MonoBehaviour), null);
		// Lua code calls these methods with colon syntax, so the instance arrives as stack
		// argument 1 in each method wrapper, and the argument counts checked below include it.
		L.RegFunction("SetCurveType", new LuaInterface.LuaCSFunction(uTweenerWrap.SetCurveType));
		L.RegFunction("SetOnFinished", new LuaInterface.LuaCSFunction(uTweenerWrap.SetOnFinished));
		L.RegFunction("AddOnFinished", new LuaInterface.LuaCSFunction(uTweenerWrap.AddOnFinished));
		L.RegFunction("RemoveOnFinished", new LuaInterface.LuaCSFunction(uTweenerWrap.RemoveOnFinished));
		L.RegFunction("Sample", new LuaInterface.LuaCSFunction(uTweenerWrap.Sample));
		L.RegFunction("PlayForward", new LuaInterface.LuaCSFunction(uTweenerWrap.PlayForward));
		L.RegFunction("PlayReverse", new LuaInterface.LuaCSFunction(uTweenerWrap.PlayReverse));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(uTweenerWrap.Play));
		L.RegFunction("ResetToBeginning", new LuaInterface.LuaCSFunction(uTweenerWrap.ResetToBeginning));
		L.RegFunction("Toggle", new LuaInterface.LuaCSFunction(uTweenerWrap.Toggle));
		L.RegFunction("SetStartToCurrentValue", new LuaInterface.LuaCSFunction(uTweenerWrap.SetStartToCurrentValue));
		L.RegFunction("SetEndToCurrentValue", new LuaInterface.LuaCSFunction(uTweenerWrap.SetEndToCurrentValue));
		L.RegFunction("SetCurrentValueToStart", new LuaInterface.LuaCSFunction(uTweenerWrap.SetCurrentValueToStart));
		L.RegFunction("SetCurrentValueToEnd", new LuaInterface.LuaCSFunction(uTweenerWrap.SetCurrentValueToEnd));
		// __eq and __tostring are Lua metamethods: comparing two uTweener values with == in Lua
		// runs op_Equality, and tostring runs the library's shared op_ToString.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(uTweenerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter with a setter, so reading or writing the property from Lua calls
		// the get_ or set_ callback, with the instance at index 1 and, for a setter, the new value
		// at index 2.
		L.RegVar("current", new LuaInterface.LuaCSFunction(uTweenerWrap.get_current), new LuaInterface.LuaCSFunction(uTweenerWrap.set_current));
		L.RegVar("method", new LuaInterface.LuaCSFunction(uTweenerWrap.get_method), new LuaInterface.LuaCSFunction(uTweenerWrap.set_method));
		L.RegVar("style", new LuaInterface.LuaCSFunction(uTweenerWrap.get_style), new LuaInterface.LuaCSFunction(uTweenerWrap.set_style));
		L.RegVar("animationCurve", new LuaInterface.LuaCSFunction(uTweenerWrap.get_animationCurve), new LuaInterface.LuaCSFunction(uTweenerWrap.set_animationCurve));
		L.RegVar("ignoreTimeScale", new LuaInterface.LuaCSFunction(uTweenerWrap.get_ignoreTimeScale), new LuaInterface.LuaCSFunction(uTweenerWrap.set_ignoreTimeScale));
		L.RegVar("delay", new LuaInterface.LuaCSFunction(uTweenerWrap.get_delay), new LuaInterface.LuaCSFunction(uTweenerWrap.set_delay));
		L.RegVar("duration", new LuaInterface.LuaCSFunction(uTweenerWrap.get_duration), new LuaInterface.LuaCSFunction(uTweenerWrap.set_duration));
		L.RegVar("timefactor", new LuaInterface.LuaCSFunction(uTweenerWrap.get_timefactor), new LuaInterface.LuaCSFunction(uTweenerWrap.set_timefactor));
		L.RegVar("steeperCurves", new LuaInterface.LuaCSFunction(uTweenerWrap.get_steeperCurves), new LuaInterface.LuaCSFunction(uTweenerWrap.set_steeperCurves));
		L.RegVar("tweenGroup", new LuaInterface.LuaCSFunction(uTweenerWrap.get_tweenGroup), new LuaInterface.LuaCSFunction(uTweenerWrap.set_tweenGroup));
		L.RegVar("onFinished", new LuaInterface.LuaCSFunction(uTweenerWrap.get_onFinished), new LuaInterface.LuaCSFunction(uTweenerWrap.set_onFinished));
		L.RegVar("onUpdate", new LuaInterface.LuaCSFunction(uTweenerWrap.get_onUpdate), new LuaInterface.LuaCSFunction(uTweenerWrap.set_onUpdate));
		L.RegVar("eventReceiver", new LuaInterface.LuaCSFunction(uTweenerWrap.get_eventReceiver), new LuaInterface.LuaCSFunction(uTweenerWrap.set_eventReceiver));
		L.RegVar("callWhenFinished", new LuaInterface.LuaCSFunction(uTweenerWrap.get_callWhenFinished), new LuaInterface.LuaCSFunction(uTweenerWrap.set_callWhenFinished));
		// amountPerDelta here and direction below get a null setter, which makes them read-only
		// from Lua.
		L.RegVar("amountPerDelta", new LuaInterface.LuaCSFunction(uTweenerWrap.get_amountPerDelta), null);
		L.RegVar("tweenFactor", new LuaInterface.LuaCSFunction(uTweenerWrap.get_tweenFactor), new LuaInterface.LuaCSFunction(uTweenerWrap.set_tweenFactor));
		L.RegVar("direction", new LuaInterface.LuaCSFunction(uTweenerWrap.get_direction), null);
		// EndClass closes the entry opened by BeginClass; the two calls bracket all the
		// registrations above.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a target for calls from native code, which
	/// ahead-of-time compiled platforms need so the native Lua runtime can call back into it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetCurveType(System.IntPtr L)
	{
		// result is the number of values this callback leaves on the Lua stack for the caller; it
		// is zero because SetCurveType returns nothing.
		int result;
		try
		{
			// Exactly two arguments are required, the instance and the curve type; any other count
			// raises an error that the catch below reports to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			string curveType = LuaInterface.ToLua.CheckString(L, 2);
			// The text is forwarded as given; how it is interpreted is up to
			// uTweener.SetCurveType.
			uTweener.SetCurveType(curveType);
			result = 0;
		}
		catch (System.Exception e)
		{
			// Catching here stops the managed exception from propagating into the native caller;
			// toluaL_exception reports it to Lua instead, and its return value is passed back as
			// this callback's result.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetOnFinished(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			// The listener must already be a UnityEvent object on the Lua side; unlike
			// set_onUpdate, there is no branch that wraps a plain Lua function.
			UnityEngine.Events.UnityEvent del = (UnityEngine.Events.UnityEvent)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Events.UnityEvent));
			// SetOnFinished, AddOnFinished and RemoveOnFinished take the same two arguments and
			// differ only in which uTweener method receives the event.
			uTweener.SetOnFinished(del);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddOnFinished(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			UnityEngine.Events.UnityEvent del = (UnityEngine.Events.UnityEvent)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Events.UnityEvent));
			uTweener.AddOnFinished(del);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveOnFinished(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			UnityEngine.Events.UnityEvent del = (UnityEngine.Events.UnityEvent)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Events.UnityEvent));
			uTweener.RemoveOnFinished(del);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Sample(System.IntPtr L)
	{
		int result;
		try
		{
			// Three arguments are expected: the instance, the factor and the finished flag. For
			// example, t:Sample(0.5, false) passes factor 0.5 and isFinished false.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			// Lua numbers arrive as double and are narrowed to float here, so the factor keeps
			// only float precision.
			float factor = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool isFinished = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			uTweener.Sample(factor, isFinished);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayForward(System.IntPtr L)
	{
		int result;
		try
		{
			// Only the instance is accepted, so calling PlayForward with extra arguments is an
			// error rather than ignoring them.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			uTweener.PlayForward();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayReverse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			uTweener.PlayReverse();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Play(System.IntPtr L)
	{
		int result;
		try
		{
			// Play takes the direction as an explicit boolean, whereas PlayForward and PlayReverse
			// fix it; t:Play(true) passes forward = true.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			bool forward = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			uTweener.Play(forward);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetToBeginning(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			uTweener.ResetToBeginning();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Toggle(System.IntPtr L)
	{
		int result;
		try
		{
			// Toggle, ResetToBeginning and the four start, end and current-value methods below
			// take nothing beyond the instance, so each checks for a count of one.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			uTweener.Toggle();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetStartToCurrentValue(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			uTweener.SetStartToCurrentValue();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetEndToCurrentValue(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			uTweener.SetEndToCurrentValue();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetCurrentValueToStart(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			uTweener.SetCurrentValueToStart();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetCurrentValueToEnd(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uTweener uTweener = (uTweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(uTweener));
			uTweener.SetCurrentValueToEnd();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			// A Lua == on two userdata values delivers both operands, so the count is always two
			// for this metamethod.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used instead of CheckObject, so neither operand is checked against
			// uTweener; an operand that is neither nil nor a UnityEngine.Object makes the cast
			// throw, and the catch reports that.
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's overloaded == operator, so the comparison follows
			// Unity's rules, under which a destroyed object compares equal to null.
			bool b = x == y;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			// One value, the comparison result, is left for Lua.
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_current(System.IntPtr L)
	{
		int result;
		try
		{
			// current is static, so nothing is read from the stack and the pushed value does not
			// depend on which instance Lua indexed.
			LuaInterface.ToLua.Push(L, uTweener.current);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_method(System.IntPtr L)
	{
		// obj is declared before the try so the catch can tell whether the instance itself was
		// nil. When ToObject yields null, the cast still succeeds and reading method throws, and
		// the catch then reports "attempt to index method on a nil value" instead of the exception
		// text.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// If index 1 holds some other managed type, this cast throws InvalidCastException; obj
			// is not null in that case, so the catch keeps e.Message.
			uTweener uTweener = (uTweener)obj;
			EaseType method = uTweener.method;
			LuaInterface.ToLua.Push(L, method);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index method on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_style(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// Style is a type nested in uTweener; the getter otherwise follows the same pattern as
			// method.
			uTweener.Style style = uTweener.style;
			LuaInterface.ToLua.Push(L, style);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index style on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_animationCurve(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			UnityEngine.AnimationCurve animationCurve = uTweener.animationCurve;
			// The curve and the onFinished event are pushed with PushObject, while the enums, the
			// GameObject and the onUpdate delegate go through Push.
			LuaInterface.ToLua.PushObject(L, animationCurve);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index animationCurve on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ignoreTimeScale(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			bool ignoreTimeScale = uTweener.ignoreTimeScale;
			// Booleans, floats, the int group and the string use the matching raw push calls, so
			// Lua receives native boolean, number and string values.
			LuaInterface.LuaDLL.lua_pushboolean(L, ignoreTimeScale);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ignoreTimeScale on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_delay(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			float delay = uTweener.delay;
			// Widening float to double is exact, so Lua reads back exactly the float that is
			// stored, including any rounding made when it was set.
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)delay);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index delay on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_duration(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			float duration = uTweener.duration;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)duration);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index duration on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_timefactor(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			float timefactor = uTweener.timefactor;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)timefactor);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index timefactor on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_steeperCurves(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			bool steeperCurves = uTweener.steeperCurves;
			LuaInterface.LuaDLL.lua_pushboolean(L, steeperCurves);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index steeperCurves on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_tweenGroup(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			int tweenGroup = uTweener.tweenGroup;
			// tweenGroup is pushed with lua_pushinteger as an integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, tweenGroup);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index tweenGroup on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onFinished(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			UnityEngine.Events.UnityEvent onFinished = uTweener.onFinished;
			LuaInterface.ToLua.PushObject(L, onFinished);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index onFinished on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onUpdate(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			UnityEngine.Events.UnityAction onUpdate = uTweener.onUpdate;
			LuaInterface.ToLua.Push(L, onUpdate);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index onUpdate on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_eventReceiver(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			UnityEngine.GameObject eventReceiver = uTweener.eventReceiver;
			LuaInterface.ToLua.Push(L, eventReceiver);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index eventReceiver on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_callWhenFinished(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			string callWhenFinished = uTweener.callWhenFinished;
			LuaInterface.LuaDLL.lua_pushstring(L, callWhenFinished);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index callWhenFinished on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_amountPerDelta(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// No setter is registered for this value, so assigning amountPerDelta from Lua fails
			// rather than reaching uTweener.
			float amountPerDelta = uTweener.amountPerDelta;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)amountPerDelta);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index amountPerDelta on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_tweenFactor(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			float tweenFactor = uTweener.tweenFactor;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)tweenFactor);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index tweenFactor on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_direction(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// direction is also registered without a setter, so Lua can only read it.
			Direction direction = uTweener.direction;
			LuaInterface.ToLua.Push(L, direction);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index direction on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_current(System.IntPtr L)
	{
		int result;
		try
		{
			// The new value is taken from index 2, the slot where a property setter receives its
			// value; index 1 is not read because current is static, and CheckUnityObject checks
			// the value against uTweener.
			uTweener value = (uTweener)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(uTweener));
			uTweener.current = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			// The null message is used because there is no instance here that could be nil.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_method(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// CheckObject is given EaseType as the type to check the argument against, and the
			// cast then unboxes the enum.
			EaseType method = (EaseType)LuaInterface.ToLua.CheckObject(L, 2, typeof(EaseType));
			uTweener.method = method;
			result = 0;
		}
		catch (System.Exception e)
		{
			// In setters a nil instance gives the same message as in the getter, because the cast
			// of null succeeds and the assignment then throws.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index method on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_style(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// This follows the same check-and-unbox pattern as set_method, using the nested Style
			// type.
			uTweener.Style style = (uTweener.Style)LuaInterface.ToLua.CheckObject(L, 2, typeof(uTweener.Style));
			uTweener.style = style;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index style on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_animationCurve(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// Only an AnimationCurve object is accepted for the curve.
			UnityEngine.AnimationCurve animationCurve = (UnityEngine.AnimationCurve)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationCurve));
			uTweener.animationCurve = animationCurve;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index animationCurve on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ignoreTimeScale(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			bool ignoreTimeScale = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			uTweener.ignoreTimeScale = ignoreTimeScale;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ignoreTimeScale on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_delay(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// The double from Lua is narrowed to float. For example, assigning 0.1 stores 0.1f,
			// and get_delay then returns 0.10000000149011612.
			float delay = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uTweener.delay = delay;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index delay on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_duration(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// The duration is forwarded unchanged, so any rule for zero or negative values is up
			// to uTweener.
			float duration = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uTweener.duration = duration;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index duration on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_timefactor(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// timefactor is narrowed to float and forwarded unchanged, like delay and duration.
			float timefactor = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uTweener.timefactor = timefactor;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index timefactor on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_steeperCurves(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			bool steeperCurves = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			uTweener.steeperCurves = steeperCurves;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index steeperCurves on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_tweenGroup(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// Casting the double to int drops the fraction toward zero, so 2.9 becomes group 2 and
			// -1.5 becomes -1.
			int tweenGroup = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uTweener.tweenGroup = tweenGroup;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index tweenGroup on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onFinished(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// The property is replaced by the given UnityEvent; as with SetOnFinished, only a
			// UnityEvent object is accepted.
			UnityEngine.Events.UnityEvent onFinished = (UnityEngine.Events.UnityEvent)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Events.UnityEvent));
			uTweener.onFinished = onFinished;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index onFinished on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onUpdate(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			UnityEngine.Events.UnityAction onUpdate = null;
			// The Lua type of the value decides the conversion: a Lua function is wrapped in a new
			// UnityAction, and anything else must already be a UnityAction object.
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				// This branch covers a delegate object already held on the Lua side, such as one
				// read earlier through get_onUpdate.
				onUpdate = (UnityEngine.Events.UnityAction)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Events.UnityAction));
			}
			else
			{
				// ToLuaFunction takes a LuaFunction reference to the function at index 2, and
				// DelegateFactory builds a UnityAction from it; the as cast yields null if the
				// factory returns a delegate of another type.
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				onUpdate = (DelegateFactory.CreateDelegate(typeof(UnityEngine.Events.UnityAction), func) as UnityEngine.Events.UnityAction);
			}
			uTweener.onUpdate = onUpdate;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index onUpdate on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_eventReceiver(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// CheckUnityObject checks index 2 against GameObject before it is stored as the event
			// receiver.
			UnityEngine.GameObject eventReceiver = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			uTweener.eventReceiver = eventReceiver;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index eventReceiver on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_callWhenFinished(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// CheckString reads the name at index 2, which is stored as it is.
			string callWhenFinished = LuaInterface.ToLua.CheckString(L, 2);
			uTweener.callWhenFinished = callWhenFinished;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index callWhenFinished on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_tweenFactor(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			uTweener uTweener = (uTweener)obj;
			// Unlike amountPerDelta and direction, tweenFactor is writable from Lua. The value is
			// narrowed to float and reaches uTweener unchanged, so 1.5 arrives as 1.5.
			float tweenFactor = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uTweener.tweenFactor = tweenFactor;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index tweenFactor on a nil value" : e.Message);
		}
		return result;
	}
}
