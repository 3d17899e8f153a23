/// <summary>
/// Exposes BuildingEntity to Lua scripts: methods that set up, select and animate a building, an
/// equality operator, and properties for its model transforms, animators, slot number, position
/// list and attached Lua table. Method callbacks check the argument count and the type of slot 1
/// before calling the C# member. Property callbacks read slot 1 with ToObject and a plain cast, and
/// when the receiver is nil they turn the resulting failure into an "attempt to index" message.
/// Every failure is passed to toluaL_exception rather than escaping into native code.
/// </summary>
public class Syvelio_Home_BuildingEntityWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass names CachedMono as the base type; all RegFunction and RegVar calls must sit
		// between BeginClass and EndClass to be attached to this class.
		L.BeginClass(typeof(Syvelio.Home.BuildingEntity), typeof(Syvelio.Common.CachedMono), null);
		L.RegFunction("Setup", Setup);
		L.RegFunction("Init", Init);
		L.RegFunction("CreateLuaEntity", CreateLuaEntity);
		L.RegFunction("Select", Select);
		L.RegFunction("UpdateAnimation", UpdateAnimation);
		L.RegFunction("SetBuildTreeAnimation", SetBuildTreeAnimation);
		L.RegFunction("SetBuildLv0State", SetBuildLv0State);
		L.RegFunction("SetBuildNormalState", SetBuildNormalState);
		L.RegFunction("OnUpdate", OnUpdate);
		// __eq routes Lua's == on two building values to op_Equality, which compares them with
		// UnityEngine.Object's operator.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Only luaObject and ModelEntityTree get setters; every later RegVar passes null, so those
		// properties are read-only from Lua.
		L.RegVar("luaObject", get_luaObject, set_luaObject);
		L.RegVar("ModelEntityTree", get_ModelEntityTree, set_ModelEntityTree);
		L.RegVar("SlotID", get_SlotID, null);
		L.RegVar("ModelRoot", get_ModelRoot, null);
		L.RegVar("ModelEntity", get_ModelEntity, null);
		L.RegVar("ModelEntityAnimator", get_ModelEntityAnimator, null);
		L.RegVar("ModelUIRoot", get_ModelUIRoot, null);
		L.RegVar("listPos", get_listPos, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Setup(System.IntPtr L)
	{
		try
		{
			// Three slots are required: the entity, a number and a vector, so Lua calls
			// entity:Setup(id, pos) with the colon supplying slot 1.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Home.BuildingEntity));
			// The double from Lua is cut to int by the cast, so 4.8 reaches Setup as 4.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			obj.Setup(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			// Init, CreateLuaEntity, SetBuildNormalState and OnUpdate each take only the entity,
			// so each requires exactly one stack slot.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Home.BuildingEntity));
			obj.Init();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateLuaEntity(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Home.BuildingEntity));
			obj.CreateLuaEntity();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Select(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Home.BuildingEntity));
			// Select and UpdateAnimation read slot 2 with luaL_checkboolean, so the Lua call is
			// entity:Select(true) or entity:Select(false).
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.Select(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateAnimation(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Home.BuildingEntity));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.UpdateAnimation(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetBuildTreeAnimation(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Home.BuildingEntity));
			// CheckUnityObject checks slot 2 against GameObject before the cast, so a value of
			// another type fails in the check.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.SetBuildTreeAnimation(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetBuildLv0State(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Home.BuildingEntity));
			// The double from Lua is narrowed to float; 0.5 arrives unchanged, while digits beyond
			// float precision are lost.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetBuildLv0State(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetBuildNormalState(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Home.BuildingEntity));
			obj.SetBuildNormalState();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnUpdate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)LuaInterface.ToLua.CheckObject(L, 1, typeof(Syvelio.Home.BuildingEntity));
			obj.OnUpdate();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a value that is not a UnityEngine.Object makes the
			// cast throw, and the catch turns that into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// UnityEngine.Object's == is used, so two references to the same entity compare true
			// and a destroyed Unity object compares equal to null.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_luaObject(System.IntPtr L)
	{
		// o starts as null so the catch can tell a nil receiver from a failure later in the
		// getter; the same pattern repeats in every property callback below.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			LuaInterface.LuaTable ret = obj.luaObject;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// With entity nil in Lua, ToObject leaves o null, obj.luaObject throws, and the catch
			// reports "attempt to index luaObject on a nil value"; any other failure keeps its own
			// message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index luaObject on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ModelEntityTree(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			UnityEngine.Animator ret = obj.ModelEntityTree;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ModelEntityTree on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SlotID(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			int ret = obj.SlotID;
			// SlotID is an int, so it goes straight to lua_pushinteger instead of a ToLua.Push
			// overload.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SlotID on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ModelRoot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			UnityEngine.Transform ret = obj.ModelRoot;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ModelRoot on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ModelEntity(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			UnityEngine.Transform ret = obj.ModelEntity;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ModelEntity on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ModelEntityAnimator(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			UnityEngine.Animator ret = obj.ModelEntityAnimator;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ModelEntityAnimator on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ModelUIRoot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			UnityEngine.Transform ret = obj.ModelUIRoot;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ModelUIRoot on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_listPos(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			System.Collections.ArrayList ret = obj.listPos;
			// The ArrayList goes through PushObject, the general object path, rather than a typed
			// Push overload.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index listPos on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_luaObject(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			// CheckLuaTable requires slot 2 to be a Lua table, so entity.luaObject = t stores a
			// LuaTable reference on the C# side; the setter returns 0 because an assignment gives
			// Lua no value.
			LuaInterface.LuaTable arg0 = LuaInterface.ToLua.CheckLuaTable(L, 2);
			obj.luaObject = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index luaObject on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ModelEntityTree(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Syvelio.Home.BuildingEntity obj = (Syvelio.Home.BuildingEntity)o;
			// CheckUnityObject checks slot 2 against Animator before the cast, so assigning a
			// Unity object of another type fails in the check.
			UnityEngine.Animator arg0 = (UnityEngine.Animator)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Animator));
			obj.ModelEntityTree = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ModelEntityTree on a nil value" : e.Message);
		}
	}
}
