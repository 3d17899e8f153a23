/*
 * Exposes WorldMapEntity, a MonoBehaviour-derived component, to Lua through ToLua. Register builds
 * the Lua class table once. Every other static method is a native callback that Lua calls when a
 * script calls a method on an entity, or reads or writes one of its fields. Method callbacks check
 * the argument count and, except for __eq, type-check self before forwarding to the C# instance,
 * and they push at most one result back. Field getters and setters read self with the unchecked
 * ToObject, so a nil self shows up as a null dereference that the catch block rewrites into an
 * "attempt to index" message. The class holds no state of its own; every value travels through the
 * Lua stack passed in as L.
 */
using System;
using LuaInterface;

public class WorldMapEntityWrap
{
	/// <summary>
	/// BeginClass opens the class table that every following RegFunction and RegVar call writes
	/// into, and EndClass closes it. The registrations must therefore stay between those two calls,
	/// in this bracket order.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing UnityEngine.MonoBehaviour as the base type links this Lua class to that type's
		// binding, so members not registered here are resolved through the base.
		L.BeginClass(typeof(WorldMapEntity), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("init", new LuaCSFunction(WorldMapEntityWrap.init));
		L.RegFunction("dispose", new LuaCSFunction(WorldMapEntityWrap.dispose));
		L.RegFunction("initInfo", new LuaCSFunction(WorldMapEntityWrap.initInfo));
		L.RegFunction("initCellInfo", new LuaCSFunction(WorldMapEntityWrap.initCellInfo));
		L.RegFunction("createLuaObj", new LuaCSFunction(WorldMapEntityWrap.createLuaObj));
		L.RegFunction("loalModel", new LuaCSFunction(WorldMapEntityWrap.loalModel));
		L.RegFunction("setPosition", new LuaCSFunction(WorldMapEntityWrap.setPosition));
		L.RegFunction("setActive", new LuaCSFunction(WorldMapEntityWrap.setActive));
		L.RegFunction("select", new LuaCSFunction(WorldMapEntityWrap.select));
		L.RegFunction("updateInfo", new LuaCSFunction(WorldMapEntityWrap.updateInfo));
		L.RegFunction("StartFadeIn", new LuaCSFunction(WorldMapEntityWrap.StartFadeIn));
		L.RegFunction("asyncLoadModel", new LuaCSFunction(WorldMapEntityWrap.asyncLoadModel));
		L.RegFunction("checkResIsLoaded", new LuaCSFunction(WorldMapEntityWrap.checkResIsLoaded));
		L.RegFunction("isAllLoaded", new LuaCSFunction(WorldMapEntityWrap.isAllLoaded));
		L.RegFunction("onAllResLoaded", new LuaCSFunction(WorldMapEntityWrap.onAllResLoaded));
		L.RegFunction("Clear", new LuaCSFunction(WorldMapEntityWrap.Clear));
		// __eq is Lua's equality metamethod, so a == b between two entity userdata runs
		// op_Equality instead of comparing userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(WorldMapEntityWrap.op_Equality));
		// __tostring reuses ToLua's shared converter instead of a wrapper of its own.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so a read like entity.luaObject and a write
		// like entity.luaObject = t are routed to the matching get_ and set_ callbacks below.
		L.RegVar("luaObject", new LuaCSFunction(WorldMapEntityWrap.get_luaObject), new LuaCSFunction(WorldMapEntityWrap.set_luaObject));
		L.RegVar("landItem", new LuaCSFunction(WorldMapEntityWrap.get_landItem), new LuaCSFunction(WorldMapEntityWrap.set_landItem));
		L.RegVar("m_entity", new LuaCSFunction(WorldMapEntityWrap.get_m_entity), new LuaCSFunction(WorldMapEntityWrap.set_m_entity));
		L.RegVar("mEntityGo", new LuaCSFunction(WorldMapEntityWrap.get_mEntityGo), new LuaCSFunction(WorldMapEntityWrap.set_mEntityGo));
		L.RegVar("mUIGo", new LuaCSFunction(WorldMapEntityWrap.get_mUIGo), new LuaCSFunction(WorldMapEntityWrap.set_mUIGo));
		L.RegVar("mBuildPosObj", new LuaCSFunction(WorldMapEntityWrap.get_mBuildPosObj), new LuaCSFunction(WorldMapEntityWrap.set_mBuildPosObj));
		L.RegVar("mIsLoaded", new LuaCSFunction(WorldMapEntityWrap.get_mIsLoaded), new LuaCSFunction(WorldMapEntityWrap.set_mIsLoaded));
		L.RegVar("fadeInEntity", new LuaCSFunction(WorldMapEntityWrap.get_fadeInEntity), new LuaCSFunction(WorldMapEntityWrap.set_fadeInEntity));
		// A null setter leaves no callback for assignment, which makes the field read-only from
		// Lua; this applies to cachedGameObject, cachedTransform, data, id and IsSelected.
		L.RegVar("cachedGameObject", new LuaCSFunction(WorldMapEntityWrap.get_cachedGameObject), null);
		L.RegVar("cachedTransform", new LuaCSFunction(WorldMapEntityWrap.get_cachedTransform), null);
		L.RegVar("CellInfo", new LuaCSFunction(WorldMapEntityWrap.get_CellInfo), new LuaCSFunction(WorldMapEntityWrap.set_CellInfo));
		L.RegVar("data", new LuaCSFunction(WorldMapEntityWrap.get_data), null);
		L.RegVar("id", new LuaCSFunction(WorldMapEntityWrap.get_id), null);
		L.RegVar("IsSelected", new LuaCSFunction(WorldMapEntityWrap.get_IsSelected), null);
		// Closes the class table opened by BeginClass, ending the bracket that the registrations
		// above depend on.
		L.EndClass();
	}
	/// <summary>
	/// Shape shared by every method callback below. The int returned is the count of values pushed
	/// onto the Lua stack for the caller, and MonoPInvokeCallback lets the static method be handed
	/// to native Lua as a function pointer under ahead-of-time compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int init(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument is accepted, the entity itself as supplied by the colon-call
			// form entity:init(); any other count raises an error before the instance is touched.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that stack slot 1 holds a WorldMapEntity and errors otherwise,
			// so the cast never receives a wrong type.
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.init();
			// Zero means nothing is returned to Lua.
			result = 0;
		}
		catch (Exception e)
		{
			// Any C# exception, including one from the argument checks above, is handed to
			// toluaL_exception so it reaches the script as a Lua error instead of unwinding into
			// native code; its return value becomes this callback's result.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Same pattern as init, forwarding to dispose with no further arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int dispose(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.dispose();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Takes self plus one EntityData, and both slots are type-checked before initInfo runs, so the
	/// instance method never sees a mistyped argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int initInfo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			EntityData data = (EntityData)ToLua.CheckObject(L, 2, typeof(EntityData));
			worldMapEntity.initInfo(data);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Self-only forwarder to initCellInfo, with the same count and type checks as init.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int initCellInfo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.initCellInfo();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Self-only forwarder to createLuaObj; no value is pushed back, since the callback returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int createLuaObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.createLuaObj();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Self-only forwarder to loalModel, following the init pattern.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int loalModel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.loalModel();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Two arguments: self and a position, forwarded to setPosition.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setPosition(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			// The count check guarantees slot 2 exists, and ToLua.ToVector3 converts whatever Lua
			// value is there into a UnityEngine.Vector3.
			UnityEngine.Vector3 pos = ToLua.ToVector3(L, 2);
			worldMapEntity.setPosition(pos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Two arguments: self and a boolean, forwarded to setActive.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setActive(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			// luaL_checkboolean raises a Lua error for a non-boolean second argument, so a call
			// such as entity:setActive(1) fails instead of being read as true.
			bool flag = LuaDLL.luaL_checkboolean(L, 2);
			worldMapEntity.setActive(flag);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Same two-argument shape as setActive, passing the checked boolean to select.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int select(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			bool flag = LuaDLL.luaL_checkboolean(L, 2);
			worldMapEntity.select(flag);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Mirrors initInfo: self plus a type-checked EntityData, forwarded to updateInfo.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int updateInfo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			EntityData data = (EntityData)ToLua.CheckObject(L, 2, typeof(EntityData));
			worldMapEntity.updateInfo(data);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Self-only forwarder to StartFadeIn.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartFadeIn(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.StartFadeIn();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Self-only forwarder to asyncLoadModel; nothing is pushed, so any result of the load is not
	/// returned here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int asyncLoadModel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.asyncLoadModel();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Calls checkResIsLoaded and pushes nothing back, unlike isAllLoaded below, which returns its
	/// answer to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int checkResIsLoaded(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.checkResIsLoaded();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isAllLoaded(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			// The bool is pushed and 1 is returned, so local ok = entity:isAllLoaded() receives
			// it. Among the method callbacks, this and __eq are the only two that return a value.
			bool flag = worldMapEntity.isAllLoaded();
			LuaDLL.lua_pushboolean(L, flag);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Self-only forwarder to onAllResLoaded.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onAllResLoaded(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.onAllResLoaded();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Self-only forwarder to Clear.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)ToLua.CheckObject(L, 1, typeof(WorldMapEntity));
			worldMapEntity.Clear();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Needs exactly two operands, which Lua supplies when evaluating a == b.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a nil operand becomes null, while a non-null value
			// that is not a UnityEngine.Object makes the cast throw, which the catch block
			// reports.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == applies here, so a destroyed object compares equal to null
			// instead of being judged only by reference.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	/// <summary>
	/// Shape shared by every field getter: self is fetched with ToObject and cast directly, the
	/// member value is pushed, and 1 is returned as the single Lua result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_luaObject(IntPtr L)
	{
		// Declared outside the try so the catch block can tell a nil self (obj still null) from
		// any other failure.
		object obj = null;
		int result;
		try
		{
			// An unchecked read: a nil self gives null, the cast of null succeeds, and the member
			// access then throws NullReferenceException.
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			LuaTable luaObject = worldMapEntity.luaObject;
			ToLua.Push(L, luaObject);
			result = 1;
		}
		catch (Exception e)
		{
			// For example, reading luaObject on a nil entity leaves obj null and reports "attempt
			// to index luaObject on a nil value". A self of the wrong type sets obj, fails at the
			// cast, and reports the cast exception's own message.
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index luaObject on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_landItem(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			WorldLandItem landItem = worldMapEntity.landItem;
			ToLua.Push(L, landItem);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index landItem on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_entity(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			EntityData m_entity = worldMapEntity.m_entity;
			// EntityData goes through PushObject, the generic push also used for data and
			// CellInfo, whereas the GameObject, Transform, WorldLandItem and FadeInEntity members
			// use the typed Push overloads.
			ToLua.PushObject(L, m_entity);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_entity on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mEntityGo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			UnityEngine.GameObject mEntityGo = worldMapEntity.mEntityGo;
			ToLua.Push(L, mEntityGo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mEntityGo on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mUIGo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			UnityEngine.GameObject mUIGo = worldMapEntity.mUIGo;
			ToLua.Push(L, mUIGo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mUIGo on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mBuildPosObj(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			UnityEngine.GameObject mBuildPosObj = worldMapEntity.mBuildPosObj;
			ToLua.Push(L, mBuildPosObj);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mBuildPosObj on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mIsLoaded(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			bool mIsLoaded = worldMapEntity.mIsLoaded;
			// Booleans are pushed as Lua booleans, not numbers, so scripts can test them directly.
			LuaDLL.lua_pushboolean(L, mIsLoaded);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mIsLoaded on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fadeInEntity(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			Syvelio.World.EntityEffect.FadeInEntity fadeInEntity = worldMapEntity.fadeInEntity;
			ToLua.Push(L, fadeInEntity);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index fadeInEntity on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cachedGameObject(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			UnityEngine.GameObject cachedGameObject = worldMapEntity.cachedGameObject;
			ToLua.Push(L, cachedGameObject);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index cachedGameObject on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cachedTransform(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			UnityEngine.Transform cachedTransform = worldMapEntity.cachedTransform;
			ToLua.Push(L, cachedTransform);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index cachedTransform on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CellInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			World.WorldCellInfo cellInfo = worldMapEntity.CellInfo;
			ToLua.PushObject(L, cellInfo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index CellInfo on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_data(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			EntityData data = worldMapEntity.data;
			ToLua.PushObject(L, data);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index data on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			uint id = worldMapEntity.id;
			// The uint is widened to a Lua number (a double), which holds every uint value
			// exactly; 4294967295, for example, arrives unchanged.
			LuaDLL.lua_pushnumber(L, id);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index id on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsSelected(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			// Only a getter exists for IsSelected, matching its null setter in Register.
			bool isSelected = worldMapEntity.IsSelected;
			LuaDLL.lua_pushboolean(L, isSelected);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index IsSelected on a nil value");
		}
		return result;
	}
	/// <summary>
	/// Shape shared by every field setter: self comes from slot 1 unchecked, as in the getters, and
	/// the new value from slot 2 is type-checked. The callback returns 0 because an assignment
	/// yields nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_luaObject(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			// CheckLuaTable requires slot 2 to be a Lua table, and the LuaTable wrapper it returns
			// is what gets stored as luaObject.
			LuaTable luaTable = ToLua.CheckLuaTable(L, 2);
			worldMapEntity.luaObject = luaTable;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index luaObject on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_landItem(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			// CheckUnityObject is the check these setters use for WorldLandItem, GameObject and
			// FadeInEntity values; EntityData and WorldCellInfo use CheckObject instead.
			WorldLandItem landItem = (WorldLandItem)ToLua.CheckUnityObject(L, 2, typeof(WorldLandItem));
			worldMapEntity.landItem = landItem;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index landItem on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_entity(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			// The check runs before the assignment, so a value of another type raises an error and
			// leaves m_entity unchanged.
			EntityData m_entity = (EntityData)ToLua.CheckObject(L, 2, typeof(EntityData));
			worldMapEntity.m_entity = m_entity;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_entity on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mEntityGo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			// The three GameObject setters (mEntityGo, mUIGo, mBuildPosObj) share this check; only
			// the target field differs.
			UnityEngine.GameObject mEntityGo = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			worldMapEntity.mEntityGo = mEntityGo;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mEntityGo on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mUIGo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			UnityEngine.GameObject mUIGo = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			worldMapEntity.mUIGo = mUIGo;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mUIGo on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mBuildPosObj(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			UnityEngine.GameObject mBuildPosObj = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			worldMapEntity.mBuildPosObj = mBuildPosObj;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mBuildPosObj on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mIsLoaded(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			// The value must be a real Lua boolean; for example, entity.mIsLoaded = 1 raises an
			// error, and the field keeps its previous value.
			bool mIsLoaded = LuaDLL.luaL_checkboolean(L, 2);
			worldMapEntity.mIsLoaded = mIsLoaded;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mIsLoaded on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fadeInEntity(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			Syvelio.World.EntityEffect.FadeInEntity fadeInEntity = (Syvelio.World.EntityEffect.FadeInEntity)ToLua.CheckUnityObject(L, 2, typeof(Syvelio.World.EntityEffect.FadeInEntity));
			worldMapEntity.fadeInEntity = fadeInEntity;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index fadeInEntity on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CellInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldMapEntity worldMapEntity = (WorldMapEntity)obj;
			// Checked as World.WorldCellInfo before assignment, so a failed check leaves CellInfo
			// as it was.
			World.WorldCellInfo cellInfo = (World.WorldCellInfo)ToLua.CheckObject(L, 2, typeof(World.WorldCellInfo));
			worldMapEntity.CellInfo = cellInfo;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index CellInfo on a nil value");
		}
		return result;
	}
}
