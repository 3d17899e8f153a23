/*
 * Exposes the WorldSceneManager component to Lua scripts through ToLua bindings. Register binds
 * each Lua-visible name to one of the static callbacks below. Each callback follows the same
 * steps: check the argument count, read typed arguments from the Lua stack, call the matching
 * WorldSceneManager member, push any result, and return how many values it pushed. Any C#
 * exception is caught and turned into a Lua error. Properties are bound in pairs of getter and
 * setter through RegVar, and a null on either side leaves that access unbound.
 */
using System;
using LuaInterface;

public class WorldSceneManagerWrap
{
	/// <summary>
	/// Adds a Lua class for WorldSceneManager to the given state. The string keys are the names Lua
	/// code indexes, so changing a key breaks every Lua caller that uses it, even if the C# method
	/// keeps its name.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing CachedMono as the base type lets Lua resolve members that are not bound here
		// through the base class binding. Every RegFunction and RegVar call up to EndClass
		// attaches to this class.
		L.BeginClass(typeof(WorldSceneManager), typeof(Syvelio.Common.CachedMono), null);
		// Each Lua name is bound to the static wrapper of the same name, not directly to the
		// instance method. The wrapper does the stack work.
		L.RegFunction("Start", Start);
		L.RegFunction("InitMapAsync", InitMapAsync);
		// Lua lookups are case-sensitive, so "focusTarget" and "FocusTarget" are two separate
		// entries that reach two separate C# methods.
		L.RegFunction("focusPlayer", focusPlayer);
		L.RegFunction("focusTarget", focusTarget);
		L.RegFunction("focusTargetWithSlide", focusTargetWithSlide);
		L.RegFunction("focusTargetWithSlideAction", focusTargetWithSlideAction);
		L.RegFunction("tweenCameraSize", tweenCameraSize);
		L.RegFunction("focusTargetWithSlideSpeed", focusTargetWithSlideSpeed);
		L.RegFunction("focusArmy", focusArmy);
		L.RegFunction("focusArmyWithSlide", focusArmyWithSlide);
		L.RegFunction("ClickTarget", ClickTarget);
		L.RegFunction("ClickTargetWithAction", ClickTargetWithAction);
		L.RegFunction("FocusTarget", FocusTarget);
		L.RegFunction("FocusTargetWithAction", FocusTargetWithAction);
		L.RegFunction("UpdateFocusPos", UpdateFocusPos);
		L.RegFunction("UpdatePlayerPos", UpdatePlayerPos);
		L.RegFunction("SendWatchPoint", SendWatchPoint);
		L.RegFunction("IsInCurrentArea", IsInCurrentArea);
		L.RegFunction("GetLandCoordByWorldPos", GetLandCoordByWorldPos);
		L.RegFunction("GetLandCoordByAreaID", GetLandCoordByAreaID);
		L.RegFunction("GetAreaIDByAreaCoord", GetAreaIDByAreaCoord);
		L.RegFunction("getSceneCameraPos", getSceneCameraPos);
		L.RegFunction("GetMapLimitPos", GetMapLimitPos);
		L.RegFunction("GetCyclePos", GetCyclePos);
		L.RegFunction("GetPlayerPos", GetPlayerPos);
		L.RegFunction("EnableMainCamera", EnableMainCamera);
		L.RegFunction("GetAllianceBuildGo", GetAllianceBuildGo);
		L.RegFunction("GetWorldPosFromScreenPos", GetWorldPosFromScreenPos);
		L.RegFunction("GetWorldCameraFocusPos", GetWorldCameraFocusPos);
		L.RegFunction("ClickAction", ClickAction);
		L.RegFunction("ClickActionOnScreenCenter", ClickActionOnScreenCenter);
		L.RegFunction("OnMiniMapBtnClick", OnMiniMapBtnClick);
		L.RegFunction("OnRetUpdateEntityData", OnRetUpdateEntityData);
		L.RegFunction("RemoveEntityData", RemoveEntityData);
		L.RegFunction("AttachMapEntity", AttachMapEntity);
		L.RegFunction("DetachMapEntity", DetachMapEntity);
		L.RegFunction("UnSelectEntity", UnSelectEntity);
		L.RegFunction("UnSelectEntityEx", UnSelectEntityEx);
		L.RegFunction("UpdateMapEntity", UpdateMapEntity);
		L.RegFunction("UnbaleDragCount", UnbaleDragCount);
		L.RegFunction("SetDragCount", SetDragCount);
		L.RegFunction("InitDragCountEvent", InitDragCountEvent);
		L.RegFunction("SetDragLock", SetDragLock);
		L.RegFunction("EnterScene", EnterScene);
		L.RegFunction("LevelScene", LevelScene);
		L.RegFunction("OnSceneChanged", OnSceneChanged);
		L.RegFunction("EnableInput", EnableInput);
		L.RegFunction("EnableCamera", EnableCamera);
		L.RegFunction("OnRetAreaEntityRefreshState", OnRetAreaEntityRefreshState);
		L.RegFunction("OnEndRefreshAndLoading", OnEndRefreshAndLoading);
		// Binds the __eq metamethod, so "a == b" in Lua on two wrapped objects runs op_Equality
		// below instead of comparing references.
		L.RegFunction("__eq", op_Equality);
		// __tostring is handled by the shared ToLua helper, so no wrapper for it is written in
		// this class.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Passing null as the setter makes instance read-only from Lua. It is static, so
		// get_instance reads no receiver from the stack.
		L.RegVar("instance", get_instance, null);
		// The only property here with both a getter and a setter.
		L.RegVar("isEnterInstance", get_isEnterInstance, set_isEnterInstance);
		// Write-only: there is no getter, so Lua can assign instanceViewRange but cannot read it
		// back through this binding.
		L.RegVar("instanceViewRange", null, set_instanceViewRange);
		L.RegVar("CurrentLandCoord", get_CurrentLandCoord, null);
		L.RegVar("WorldAreaCount", get_WorldAreaCount, null);
		L.RegVar("AreaSize", get_AreaSize, null);
		L.RegVar("SceneID", get_SceneID, null);
		L.RegVar("landRootObj", get_landRootObj, null);
		L.RegVar("SceneRootGo", get_SceneRootGo, null);
		L.RegVar("sceneModel", get_sceneModel, null);
		L.RegVar("cameraCtrl", get_cameraCtrl, null);
		L.RegVar("CurrentAreaID", get_CurrentAreaID, null);
		L.RegVar("sceneCamera", get_sceneCamera, null);
		L.RegVar("AreaEntityRefreshState", get_AreaEntityRefreshState, null);
		// Closes the class opened by BeginClass. Any registration placed after this line would not
		// belong to WorldSceneManager.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback that Lua calls through a function
	/// pointer. AOT platforms need this mark to allow that call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Start(IntPtr L)
	{
		try
		{
			// The count includes the receiver, because Lua method syntax (mgr:Start()) passes self
			// in slot 1. A count of 1 therefore means no further arguments, and any other count
			// throws and is reported by the catch.
			ToLua.CheckArgsCount(L, 1);
			// Validates that slot 1 holds a WorldSceneManager, so calling the method with a dot
			// instead of a colon fails here with a type error.
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			worldSceneManager.Start();
			// The return value is the number of results left on the Lua stack. Zero means the Lua
			// call yields nothing.
			return 0;
		}
		catch(Exception e)
		{
			// Exceptions must not unwind through the native Lua stack, so each one is converted
			// here into a Lua error raised at the call site.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitMapAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The enumerator is returned as is and handed to Lua. This wrapper never calls
			// MoveNext, so the Lua caller is responsible for running it.
			System.Collections.IEnumerator o = worldSceneManager.InitMapAsync();
			ToLua.Push(L, o);
			// One result: the enumerator object pushed just before.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int focusPlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			worldSceneManager.focusPlayer();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int focusTarget(IntPtr L)
	{
		try
		{
			// Two slots: the receiver, then one Vector3.
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The vector is read with ToVector3, a conversion call, while the other arguments use
			// Check calls.
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			worldSceneManager.focusTarget(vector3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int focusTargetWithSlide(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			// Same argument shape and checks as focusTarget. Only the called method differs.
			worldSceneManager.focusTargetWithSlide(vector3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int focusTargetWithSlideAction(IntPtr L)
	{
		try
		{
			// Three slots: receiver, target position, then a callback function.
			ToLua.CheckArgsCount(L, 3);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			// CheckLuaFunction requires slot 3 to be a Lua function and wraps it as a LuaFunction
			// reference that is passed on to the manager.
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
			worldSceneManager.focusTargetWithSlideAction(vector3, luaFunction);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int tweenCameraSize(IntPtr L)
	{
		try
		{
			// Five slots: receiver, three numbers, and a callback. A missing callback fails this
			// count check before any number is read.
			ToLua.CheckArgsCount(L, 5);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// luaL_checknumber returns a double, and the cast to float rounds it. For example, 0.1
			// becomes the nearest float, about 0.100000001. The three numbers are passed in stack
			// order: slot 2 becomes the first parameter, slot 4 the third.
			float arg = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			// The callback must be a function. nil does not pass this check, so a caller cannot
			// leave it out.
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 5);
			worldSceneManager.tweenCameraSize(arg, arg2, arg3, luaFunction);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int focusTargetWithSlideSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			// The speed goes through the same double-to-float rounding as in tweenCameraSize.
			float num = (float)LuaDLL.luaL_checknumber(L, 3);
			worldSceneManager.focusTargetWithSlideSpeed(vector3, num);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int focusArmy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// Slot 2 is read as a string and passed straight through as the army id.
			string armyID = ToLua.CheckString(L, 2);
			worldSceneManager.focusArmy(armyID);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int focusArmyWithSlide(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			string armyID = ToLua.CheckString(L, 2);
			worldSceneManager.focusArmyWithSlide(armyID);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClickTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			worldSceneManager.ClickTarget(vector3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClickTargetWithAction(IntPtr L)
	{
		try
		{
			// Same receiver, vector and callback layout as focusTargetWithSlideAction.
			ToLua.CheckArgsCount(L, 3);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
			worldSceneManager.ClickTargetWithAction(vector3, luaFunction);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FocusTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			worldSceneManager.FocusTarget(vector3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FocusTargetWithAction(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
			worldSceneManager.FocusTargetWithAction(vector3, luaFunction);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateFocusPos(IntPtr L)
	{
		try
		{
			// Both positions are read in stack order. Slot 2 becomes the first parameter and slot
			// 3 the second, so swapping them in Lua swaps them here.
			ToLua.CheckArgsCount(L, 3);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 vector4 = ToLua.ToVector3(L, 3);
			worldSceneManager.UpdateFocusPos(vector3, vector4);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdatePlayerPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The double-to-int cast truncates toward zero. For example, 3.7 becomes 3 and -3.7
			// becomes -3, so fractional grid input is floored only for positive values.
			int x = (int)LuaDLL.luaL_checknumber(L, 2);
			int y = (int)LuaDLL.luaL_checknumber(L, 3);
			worldSceneManager.UpdatePlayerPos(x, y);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SendWatchPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			worldSceneManager.SendWatchPoint(vector3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsInCurrentArea(IntPtr L)
	{
		try
		{
			// Two slots: the receiver and the position to test.
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			bool b = worldSceneManager.IsInCurrentArea(vector3);
			// The C# bool becomes a real Lua boolean, so Lua tests on the result behave as usual.
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLandCoordByWorldPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			CPoint landCoordByWorldPos = worldSceneManager.GetLandCoordByWorldPos(vector3);
			// The CPoint result is pushed with PushValue, while the Vector3 results in this class
			// use Push.
			ToLua.PushValue(L, landCoordByWorldPos);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLandCoordByAreaID(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The area id arrives as a Lua number and is cast to uint, dropping any fraction. For
			// example, 12.9 becomes 12.
			uint arg = (uint)LuaDLL.luaL_checknumber(L, 2);
			CPoint landCoordByAreaID = worldSceneManager.GetLandCoordByAreaID(arg);
			ToLua.PushValue(L, landCoordByAreaID);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAreaIDByAreaCoord(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The CPoint argument is fetched as an object and cast to CPoint. A value of any other
			// type fails inside CheckObject.
			CPoint point = (CPoint)ToLua.CheckObject(L, 2, typeof(CPoint));
			uint areaIDByAreaCoord = worldSceneManager.GetAreaIDByAreaCoord(point);
			// The uint result is pushed as a Lua number. A double holds every uint exactly, so no
			// id is rounded on the way out.
			LuaDLL.lua_pushnumber(L, areaIDByAreaCoord);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getSceneCameraPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 o = worldSceneManager.getSceneCameraPos();
			// The camera position goes back to Lua as a Vector3 value.
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetMapLimitPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			// Takes a position and returns the Vector3 that GetMapLimitPos computes from it. The
			// input vector is not written back to Lua.
			UnityEngine.Vector3 mapLimitPos = worldSceneManager.GetMapLimitPos(vector3);
			ToLua.Push(L, mapLimitPos);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetCyclePos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			// Same shape as GetMapLimitPos: one Vector3 in, one Vector3 out.
			UnityEngine.Vector3 cyclePos = worldSceneManager.GetCyclePos(vector3);
			ToLua.Push(L, cyclePos);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPlayerPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// Only the receiver is needed. The result is one Vector3.
			UnityEngine.Vector3 playerPos = worldSceneManager.GetPlayerPos();
			ToLua.Push(L, playerPos);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnableMainCamera(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// luaL_checkboolean requires a Lua boolean in slot 2.
			bool flag = LuaDLL.luaL_checkboolean(L, 2);
			worldSceneManager.EnableMainCamera(flag);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAllianceBuildGo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The two uint ids are read in stack order and passed in that order, each truncated
			// from a Lua number like the area id above.
			uint num = (uint)LuaDLL.luaL_checknumber(L, 2);
			uint num2 = (uint)LuaDLL.luaL_checknumber(L, 3);
			UnityEngine.GameObject allianceBuildGo = worldSceneManager.GetAllianceBuildGo(num, num2);
			// The GameObject result is pushed as a Unity object reference.
			ToLua.Push(L, allianceBuildGo);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetWorldPosFromScreenPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			UnityEngine.Vector3 vector3 = ToLua.ToVector3(L, 2);
			// Slot 2 carries the screen position as a Vector3, and the converted world position is
			// the single result.
			UnityEngine.Vector3 worldPosFromScreenPos = worldSceneManager.GetWorldPosFromScreenPos(vector3);
			ToLua.Push(L, worldPosFromScreenPos);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetWorldCameraFocusPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// No arguments beyond the receiver. The focus position is returned as a Vector3.
			UnityEngine.Vector3 worldCameraFocusPos = worldSceneManager.GetWorldCameraFocusPos();
			ToLua.Push(L, worldCameraFocusPos);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClickAction(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// Takes no position. It only forwards the call to the manager.
			worldSceneManager.ClickAction();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClickActionOnScreenCenter(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// Same no-argument shape as ClickAction.
			worldSceneManager.ClickActionOnScreenCenter();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnMiniMapBtnClick(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// CheckUnityObject requires slot 2 to be a GameObject.
			UnityEngine.GameObject cur_hit_obj = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			// The bool result of the click handler is returned to Lua as a boolean.
			bool b = worldSceneManager.OnMiniMapBtnClick(cur_hit_obj);
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnRetUpdateEntityData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The entity id is truncated from a Lua number to uint before use.
			uint entityID = (uint)LuaDLL.luaL_checknumber(L, 2);
			// Slot 3 must be a Lua table. It is passed on as a LuaTable reference, not copied into
			// C# fields here.
			LuaTable luaTable = ToLua.CheckLuaTable(L, 3);
			worldSceneManager.OnRetUpdateEntityData(entityID, luaTable);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveEntityData(IntPtr L)
	{
		try
		{
			// RemoveEntityData has two C# overloads, so the wrapper chooses one by stack size,
			// which counts the receiver. For example, mgr:RemoveEntityData(data) gives 2 and
			// mgr:RemoveEntityData(5, 2) gives 3.
			int count = LuaDLL.lua_gettop(L);

			// TypeChecker verifies slot types before any read, which is why the branch can then
			// use the unchecked ToObject.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(WorldSceneManager), typeof(EntityData)))
			{
				WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.ToObject(L, 1);
				EntityData data = (EntityData)ToLua.ToObject(L, 2);
				worldSceneManager.RemoveEntityData(data);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(WorldSceneManager), typeof(uint), typeof(uint)))
			{
				WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.ToObject(L, 1);
				// Both numbers are read with lua_tonumber and cast to uint, so fractions are
				// dropped. The first is the id and the second the type.
				uint ID = (uint)LuaDLL.lua_tonumber(L, 2);
				uint type = (uint)LuaDLL.lua_tonumber(L, 3);
				worldSceneManager.RemoveEntityData(ID, type);
				return 0;
			}
			else
			{
				// Reached when the count is neither 2 nor 3, or the slot types match neither
				// overload. Lua gets an error naming the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: WorldSceneManager.RemoveEntityData");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AttachMapEntity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The EntityData argument is type-checked before the manager sees it.
			EntityData data = (EntityData)ToLua.CheckObject(L, 2, typeof(EntityData));
			worldSceneManager.AttachMapEntity(data);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DetachMapEntity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// Same checked EntityData argument as AttachMapEntity.
			EntityData data = (EntityData)ToLua.CheckObject(L, 2, typeof(EntityData));
			worldSceneManager.DetachMapEntity(data);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnSelectEntity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// Takes no arguments beyond the receiver.
			worldSceneManager.UnSelectEntity();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnSelectEntityEx(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			worldSceneManager.UnSelectEntityEx();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateMapEntity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			EntityData data = (EntityData)ToLua.CheckObject(L, 2, typeof(EntityData));
			worldSceneManager.UpdateMapEntity(data);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnbaleDragCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The flag must be a Lua boolean.
			bool enable = LuaDLL.luaL_checkboolean(L, 2);
			worldSceneManager.UnbaleDragCount(enable);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetDragCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The count is truncated from a Lua number to int, like the coordinates in
			// UpdatePlayerPos.
			int c = (int)LuaDLL.luaL_checknumber(L, 2);
			worldSceneManager.SetDragCount(c);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitDragCountEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The callback must be a Lua function and is passed on as a LuaFunction reference.
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 2);
			worldSceneManager.InitDragCountEvent(luaFunction);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetDragLock(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The lock flag must be a Lua boolean.
			bool isLocked = LuaDLL.luaL_checkboolean(L, 2);
			worldSceneManager.SetDragLock(isLocked);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnterScene(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// Takes no arguments beyond the receiver.
			worldSceneManager.EnterScene();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LevelScene(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			worldSceneManager.LevelScene();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnSceneChanged(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The scene id is read as a boxed SceneIDEnum value. This matches get_SceneID, which
			// pushes the same enum type with Push.
			Syvelio.Scene.SceneIDEnum sceneID = (Syvelio.Scene.SceneIDEnum)ToLua.CheckObject(L, 2, typeof(Syvelio.Scene.SceneIDEnum));
			worldSceneManager.OnSceneChanged(sceneID);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnableInput(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The flag must be a Lua boolean. It is passed straight to EnableInput.
			bool isEnable = LuaDLL.luaL_checkboolean(L, 2);
			worldSceneManager.EnableInput(isEnable);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnableCamera(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// Same boolean argument shape as EnableInput.
			bool isEnable = LuaDLL.luaL_checkboolean(L, 2);
			worldSceneManager.EnableCamera(isEnable);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnRetAreaEntityRefreshState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// The count is truncated from a Lua number to int before it is passed on.
			int count = (int)LuaDLL.luaL_checknumber(L, 2);
			worldSceneManager.OnRetAreaEntityRefreshState(count);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnEndRefreshAndLoading(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)ToLua.CheckObject(L, 1, typeof(WorldSceneManager));
			// Takes no arguments beyond the receiver.
			worldSceneManager.OnEndRefreshAndLoading();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both sides are cast to UnityEngine.Object so that Unity's overloaded == is used.
			// That operator treats a destroyed object as equal to null. A value that is not a
			// UnityEngine.Object makes the cast throw, and the catch reports it.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// The result is pushed as a boolean, which is what Lua expects from __eq.
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_instance(IntPtr L)
	{
		try
		{
			// No stack argument is read. The static instance is pushed whatever the caller passes.
			ToLua.Push(L, WorldSceneManager.instance);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isEnterInstance(IntPtr L)
	{
		// obj is declared outside the try so that the catch can tell a nil receiver apart from
		// other failures.
		object obj = null;

		try
		{
			// ToObject does not check the type. If slot 1 is nil, obj stays null and the property
			// read below throws, which the catch reports as an index on a nil value. A non-nil
			// value of the wrong type fails at the cast instead and keeps its own message.
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			bool isEnterInstance = worldSceneManager.isEnterInstance;
			LuaDLL.lua_pushboolean(L, isEnterInstance);
			return 1;
		}
		catch(Exception e)
		{
			// The substituted text imitates Lua's own message for indexing nil, so the error names
			// the property the script tried to read.
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index isEnterInstance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CurrentLandCoord(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			CPoint currentLandCoord = worldSceneManager.CurrentLandCoord;
			// Pushed with PushValue, like the other CPoint results in this class.
			ToLua.PushValue(L, currentLandCoord);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index CurrentLandCoord on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_WorldAreaCount(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			// WorldAreaCount is a CPoint, not a number, so Lua receives a point value holding the
			// counts.
			CPoint worldAreaCount = worldSceneManager.WorldAreaCount;
			ToLua.PushValue(L, worldAreaCount);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index WorldAreaCount on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AreaSize(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			float areaSize = worldSceneManager.AreaSize;
			// The float becomes a Lua number. Widening float to double is exact.
			LuaDLL.lua_pushnumber(L, areaSize);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index AreaSize on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SceneID(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			Syvelio.Scene.SceneIDEnum sceneID = worldSceneManager.SceneID;
			// The enum is pushed as a boxed enum object, not as a plain number.
			ToLua.Push(L, sceneID);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index SceneID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_landRootObj(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			UnityEngine.GameObject landRootObj = worldSceneManager.landRootObj;
			// Pushed as a Unity object reference.
			ToLua.Push(L, landRootObj);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index landRootObj on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SceneRootGo(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			UnityEngine.GameObject sceneRootGo = worldSceneManager.SceneRootGo;
			ToLua.Push(L, sceneRootGo);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index SceneRootGo on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sceneModel(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			WorldSceneModel sceneModel = worldSceneManager.sceneModel;
			// The model object is pushed as a wrapped C# reference. Lua sees the live object, not
			// a snapshot.
			ToLua.Push(L, sceneModel);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index sceneModel on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cameraCtrl(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			WorldCameraCtrl cameraCtrl = worldSceneManager.cameraCtrl;
			// Same reference pushing for the camera controller.
			ToLua.Push(L, cameraCtrl);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index cameraCtrl on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CurrentAreaID(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			uint currentAreaID = worldSceneManager.CurrentAreaID;
			// Pushed as a Lua number. Every uint value fits exactly in a double.
			LuaDLL.lua_pushnumber(L, currentAreaID);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index CurrentAreaID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sceneCamera(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			UnityEngine.Camera sceneCamera = worldSceneManager.sceneCamera;
			// The camera is pushed as a Unity object reference.
			ToLua.Push(L, sceneCamera);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index sceneCamera on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AreaEntityRefreshState(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			// The enum type is nested inside WorldSceneManager, so Lua receives values of
			// WorldSceneManager.AreaEntityRefreshStateEnum.
			WorldSceneManager.AreaEntityRefreshStateEnum areaEntityRefreshState = worldSceneManager.AreaEntityRefreshState;
			ToLua.Push(L, areaEntityRefreshState);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index AreaEntityRefreshState on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isEnterInstance(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			// Lua calls a setter with the receiver in slot 1 and the assigned value in slot 2. A
			// value that is not a boolean raises an error before the field is touched.
			bool flag = LuaDLL.luaL_checkboolean(L, 2);
			worldSceneManager.isEnterInstance = flag;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index isEnterInstance on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_instanceViewRange(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			WorldSceneManager worldSceneManager = (WorldSceneManager)obj;
			// The assigned number is truncated to int before it is stored. For example, assigning
			// 7.9 stores 7.
			int instanceViewRange = (int)LuaDLL.luaL_checknumber(L, 2);
			worldSceneManager.instanceViewRange = instanceViewRange;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index instanceViewRange on a nil value" : e.Message);
		}
	}
}
