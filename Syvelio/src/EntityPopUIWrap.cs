/*
 * Exposes the Unity MonoBehaviour EntityPopUI to Lua through ToLua. Register builds the Lua class
 * table and binds each Lua name to one of the static callbacks below. Each callback follows the
 * same pattern, shown with the colon call popUI:OnUIUp(ev). It checks the argument count, which
 * includes self. It reads and type-checks the values on the Lua stack and forwards them to the
 * instance. It then returns how many results it pushed. An exception thrown on the way is caught
 * and turned into a Lua error by toluaL_exception, so it does not cross the native boundary.
 */
using System;
using LuaInterface;

public class EntityPopUIWrap
{
	public static void Register(LuaState L)
	{
		// Passing MonoBehaviour as the base type links this table to the one registered for
		// MonoBehaviour, so members not bound here are looked up there.
		L.BeginClass(typeof(EntityPopUI), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetUIPopType", new LuaCSFunction(EntityPopUIWrap.SetUIPopType));
		L.RegFunction("SetSlideCollectCall", new LuaCSFunction(EntityPopUIWrap.SetSlideCollectCall));
		L.RegFunction("CallFunCall", new LuaCSFunction(EntityPopUIWrap.CallFunCall));
		L.RegFunction("OnUIExit", new LuaCSFunction(EntityPopUIWrap.OnUIExit));
		L.RegFunction("OnUIEnter", new LuaCSFunction(EntityPopUIWrap.OnUIEnter));
		L.RegFunction("OnUIDown", new LuaCSFunction(EntityPopUIWrap.OnUIDown));
		L.RegFunction("OnUIUp", new LuaCSFunction(EntityPopUIWrap.OnUIUp));
		// Binding __eq makes Lua's == on two EntityPopUI userdata run op_Equality, which uses
		// Unity's object equality rather than userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(EntityPopUIWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a function pointer in AOT
	/// builds such as IL2CPP.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetUIPopType(IntPtr L)
	{
        try
        {
            // Two values are required: the instance at index 1 and the type at index 2. Any other
            // count raises a Lua error before anything is read.
            ToLua.CheckArgsCount(L, 2);
            EntityPopUI entityPopUI = (EntityPopUI)ToLua.CheckObject(L, 1, typeof(EntityPopUI));
            // The Lua number arrives as a double, and the cast to uint truncates the fraction, so
            // 3.9 becomes 3.
            uint type = (uint)LuaDLL.luaL_checknumber(L, 2);
            entityPopUI.SetUIPopType(type);
            // Returning zero tells Lua the call produces no values.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSlideCollectCall(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			EntityPopUI entityPopUI = (EntityPopUI)ToLua.CheckObject(L, 1, typeof(EntityPopUI));
			// Argument 2 must be a Lua function; otherwise CheckLuaFunction raises a Lua error and
			// SetSlideCollectCall is never reached.
			LuaFunction fun = ToLua.CheckLuaFunction(L, 2);
			entityPopUI.SetSlideCollectCall(fun);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CallFunCall(IntPtr L)
	{
		try
		{
			// Only self is expected, so Lua calls this as popUI:CallFunCall() with no further
			// arguments.
			ToLua.CheckArgsCount(L, 1);
			EntityPopUI entityPopUI = (EntityPopUI)ToLua.CheckObject(L, 1, typeof(EntityPopUI));
			entityPopUI.CallFunCall();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnUIExit(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 2);
            EntityPopUI entityPopUI = (EntityPopUI)ToLua.CheckObject(L, 1, typeof(EntityPopUI));
            // Argument 2 is type-checked as BaseEventData before the handler runs; OnUIEnter,
            // OnUIDown and OnUIUp repeat the same check.
            UnityEngine.EventSystems.BaseEventData nilEvent = (UnityEngine.EventSystems.BaseEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.BaseEventData));
            entityPopUI.OnUIExit(nilEvent);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnUIEnter(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 2);
            EntityPopUI entityPopUI = (EntityPopUI)ToLua.CheckObject(L, 1, typeof(EntityPopUI));
            UnityEngine.EventSystems.BaseEventData nilEvent = (UnityEngine.EventSystems.BaseEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.BaseEventData));
            entityPopUI.OnUIEnter(nilEvent);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnUIDown(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 2);
            EntityPopUI entityPopUI = (EntityPopUI)ToLua.CheckObject(L, 1, typeof(EntityPopUI));
            UnityEngine.EventSystems.BaseEventData nilEvent = (UnityEngine.EventSystems.BaseEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.BaseEventData));
            entityPopUI.OnUIDown(nilEvent);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnUIUp(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 2);
            EntityPopUI entityPopUI = (EntityPopUI)ToLua.CheckObject(L, 1, typeof(EntityPopUI));
            UnityEngine.EventSystems.BaseEventData nilEvent = (UnityEngine.EventSystems.BaseEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.BaseEventData));
            entityPopUI.OnUIUp(nilEvent);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 2);
            // ToObject, unlike CheckObject, does no type check. A value that is not a
            // UnityEngine.Object makes the cast throw, and the catch turns that into a Lua error.
            UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // Unity's overloaded == treats a destroyed object as null, so two destroyed instances
            // compare equal here even if they are different objects.
            bool o = arg0 == arg1;
            LuaDLL.lua_pushboolean(L, o);
            // One boolean was pushed, so one result is returned.
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
