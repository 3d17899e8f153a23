/*
 * Lets Lua create and drive MarchArmy objects through ToLua. Register binds a zero-argument
 * constructor as New, eight instance methods, __tostring, and seven properties; IsTurnAround is
 * the only property that also has a setter. The method wrappers check the exact argument count and
 * the type of each slot, then forward to the MarchArmy instance. Property wrappers read self from
 * slot 1 without a type check and map a nil self to an "attempt to index X on a nil value" error.
 * Every wrapper catches C# exceptions and reports them to Lua through toluaL_exception, returning
 * the number of values it pushed.
 */
using System;
using LuaInterface;
using UnityEngine;

using Syvelio.World.March;

	public class Syvelio_World_March_MarchArmyWrap
	{
		public static void Register(LuaState L)
		{
			// MarchArmy is registered with System.Object as its base, so no other wrapped parent
			// class supplies members to it.
			L.BeginClass(typeof(MarchArmy), typeof(System.Object), null);
			L.RegFunction("InitArmy", InitArmy);
			L.RegFunction("UpdateArmy", UpdateArmy);
			L.RegFunction("AddFireEffects", AddFireEffects);
			L.RegFunction("UpdateMarch", UpdateMarch);
			L.RegFunction("Attach", Attach);
			L.RegFunction("GetArmyType", GetArmyType);
			L.RegFunction("SetOrientation", SetOrientation);
			L.RegFunction("TriggerTurnAround", TriggerTurnAround);
			// Lua's MarchArmy.New is routed to the constructor wrapper below.
			L.RegFunction("New", new LuaCSFunction(_CreateSyvelio_World_March_MarchArmy));
			L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
			// The second delegate is the getter and the third is the setter; passing null for the
			// setter makes the property read-only from Lua.
			L.RegVar("EntityOwner", new LuaCSFunction(get_EntityOwner), null);
			L.RegVar("ArmyRoot", new LuaCSFunction(get_ArmyRoot), null);
			L.RegVar("Start", new LuaCSFunction(get_Start), null);
			L.RegVar("End", new LuaCSFunction(get_End), null);
			L.RegVar("MissileTypeList", new LuaCSFunction(get_MissileTypeList), null);
			L.RegVar("IsTurnAround", new LuaCSFunction(get_IsTurnAround), new LuaCSFunction(set_IsTurnAround));
			L.RegVar("LeftTime", new LuaCSFunction(get_LeftTime), null);
			L.EndClass();
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int _CreateSyvelio_World_March_MarchArmy(IntPtr L)
		{
			int result;
			try
			{
				// lua_gettop gives the number of arguments passed, and only zero is accepted; for
				// example, MarchArmy.New(1) has a count of 1 and falls through to luaL_throw.
				int count = LuaDLL.lua_gettop(L);
				if (count == 0)
				{
					MarchArmy o = new MarchArmy();
					// The new army is pushed as a userdata wrapper, and returning 1 makes it the
					// constructor's single result.
					ToLua.PushObject(L, o);
					result = 1;
				}
				else
				{
					// luaL_throw raises a Lua error carrying this message.
					result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Syvelio.World.March.MarchArmy.New");
				}
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, null);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int InitArmy(IntPtr L)
		{
			int result;
			try
			{
				// Four slots are expected, in this order: the army, the start position, the end
				// position, and a config table.
				ToLua.CheckArgsCount(L, 4);
				MarchArmy marchArmy = (MarchArmy)ToLua.CheckObject(L, 1, typeof(MarchArmy));
				// Slots 2 and 3 are read as Vector3 values.
				Vector3 start = ToLua.ToVector3(L, 2);
				Vector3 end = ToLua.ToVector3(L, 3);
				// Slot 4 must be a Lua table; any other type raises an error before InitArmy is
				// called.
				LuaTable configTable = ToLua.CheckLuaTable(L, 4);
				marchArmy.InitArmy(start, end, configTable);
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, null);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int UpdateArmy(IntPtr L)
		{
			int result;
			try
			{
				// This wrapper takes the same four arguments as InitArmy and differs only in the
				// method it forwards to.
				ToLua.CheckArgsCount(L, 4);
				MarchArmy marchArmy = (MarchArmy)ToLua.CheckObject(L, 1, typeof(MarchArmy));
				Vector3 start = ToLua.ToVector3(L, 2);
				Vector3 end = ToLua.ToVector3(L, 3);
				LuaTable configTable = ToLua.CheckLuaTable(L, 4);
				marchArmy.UpdateArmy(start, end, configTable);
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, null);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int AddFireEffects(IntPtr L)
		{
			int result;
			try
			{
				ToLua.CheckArgsCount(L, 1);
				MarchArmy marchArmy = (MarchArmy)ToLua.CheckObject(L, 1, typeof(MarchArmy));
				marchArmy.AddFireEffects();
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, null);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int UpdateMarch(IntPtr L)
		{
			int result;
			try
			{
				ToLua.CheckArgsCount(L, 1);
				MarchArmy marchArmy = (MarchArmy)ToLua.CheckObject(L, 1, typeof(MarchArmy));
				marchArmy.UpdateMarch();
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, null);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int Attach(IntPtr L)
		{
			int result;
			try
			{
				ToLua.CheckArgsCount(L, 2);
				MarchArmy marchArmy = (MarchArmy)ToLua.CheckObject(L, 1, typeof(MarchArmy));
				// MarchEntity is checked through the Unity-object path, unlike MarchArmy, which is
				// a plain C# object checked with CheckObject.
				MarchEntity entity = (MarchEntity)ToLua.CheckUnityObject(L, 2, typeof(MarchEntity));
				marchArmy.Attach(entity);
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, null);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int GetArmyType(IntPtr L)
		{
			int result;
			try
			{
				ToLua.CheckArgsCount(L, 1);
				MarchArmy marchArmy = (MarchArmy)ToLua.CheckObject(L, 1, typeof(MarchArmy));
				string armyType = marchArmy.GetArmyType();
				// The type string returned by GetArmyType is pushed as the single result.
				LuaDLL.lua_pushstring(L, armyType);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, null);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int SetOrientation(IntPtr L)
		{
			int result;
			try
			{
				ToLua.CheckArgsCount(L, 2);
				MarchArmy marchArmy = (MarchArmy)ToLua.CheckObject(L, 1, typeof(MarchArmy));
				// Slot 2 is read as a Vector3 and passed to SetOrientation as upDelta.
				Vector3 upDelta = ToLua.ToVector3(L, 2);
				marchArmy.SetOrientation(upDelta);
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, null);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int TriggerTurnAround(IntPtr L)
		{
			int result;
			try
			{
				ToLua.CheckArgsCount(L, 2);
				MarchArmy marchArmy = (MarchArmy)ToLua.CheckObject(L, 1, typeof(MarchArmy));
				// Slot 2 must be a Lua boolean, which is forwarded as the turn-around flag.
				bool turnAround = LuaDLL.luaL_checkboolean(L, 2);
				marchArmy.TriggerTurnAround(turnAround);
				result = 0;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, null);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int get_EntityOwner(IntPtr L)
		{
			// obj is declared outside the try block so the catch can tell a nil self apart from
			// other failures.
			object obj = null;
			int result;
			try
			{
				// Getters use ToObject and a cast, not CheckObject. When self is nil, obj is null,
				// the cast succeeds, and reading EntityOwner throws a NullReferenceException that
				// the catch below rewrites.
				obj = ToLua.ToObject(L, 1);
				MarchArmy marchArmy = (MarchArmy)obj;
				MarchEntity entityOwner = marchArmy.EntityOwner;
				ToLua.Push(L, entityOwner);
				result = 1;
			}
			catch (Exception e)
			{
				// A null obj yields the Lua-style indexing message; any other exception keeps its
				// own message.
				result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index EntityOwner on a nil value" : e.Message);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int get_ArmyRoot(IntPtr L)
		{
			object obj = null;
			int result;
			try
			{
				obj = ToLua.ToObject(L, 1);
				MarchArmy marchArmy = (MarchArmy)obj;
				Transform armyRoot = marchArmy.ArmyRoot;
				// The Transform goes through the typed Push overload, so Lua receives it as a
				// Unity object.
				ToLua.Push(L, armyRoot);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ArmyRoot on a nil value" : e.Message);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int get_Start(IntPtr L)
		{
			object obj = null;
			int result;
			try
			{
				obj = ToLua.ToObject(L, 1);
				MarchArmy marchArmy = (MarchArmy)obj;
				Vector3 start = marchArmy.Start;
				// Start is pushed as a Vector3 value.
				ToLua.Push(L, start);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Start on a nil value" : e.Message);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int get_End(IntPtr L)
		{
			object obj = null;
			int result;
			try
			{
				obj = ToLua.ToObject(L, 1);
				MarchArmy marchArmy = (MarchArmy)obj;
				Vector3 end = marchArmy.End;
				ToLua.Push(L, end);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index End on a nil value" : e.Message);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int get_MissileTypeList(IntPtr L)
		{
			object obj = null;
			int result;
			try
			{
				obj = ToLua.ToObject(L, 1);
				MarchArmy marchArmy = (MarchArmy)obj;
				var missileTypeList = marchArmy.MissileTypeList;
				// The list is pushed with PushObject, so Lua receives it as a wrapped C# object.
				ToLua.PushObject(L, missileTypeList);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index MissileTypeList on a nil value" : e.Message);
			}
			return result;
		}


		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int get_IsTurnAround(IntPtr L)
		{
			object obj = null;
			int result;
			try
			{
				obj = ToLua.ToObject(L, 1);
				MarchArmy marchArmy = (MarchArmy)obj;
				bool isTurnAround = marchArmy.IsTurnAround;
				// The flag is pushed as a Lua boolean.
				LuaDLL.lua_pushboolean(L, isTurnAround);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index IsTurnAround on a nil value" : e.Message);
			}
			return result;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int get_LeftTime(IntPtr L)
		{
			object obj = null;
			int result;
			try
			{
				obj = ToLua.ToObject(L, 1);
				MarchArmy marchArmy = (MarchArmy)obj;
				double leftTime = marchArmy.LeftTime;
				// LeftTime is a double and reaches Lua as a number.
				LuaDLL.lua_pushnumber(L, leftTime);
				result = 1;
			}
			catch (Exception e)
			{
				result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index LeftTime on a nil value" : e.Message);
			}
			return result;
		}


		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		private static int set_IsTurnAround(IntPtr L)
		{
			object obj = null;
			int result;
			try
			{
				// Slot 1 is the object being assigned to; the new value sits in slot 2.
				obj = ToLua.ToObject(L, 1);
				MarchArmy marchArmy = (MarchArmy)obj;
				// A non-boolean value raises an error, and the property is left unchanged.
				bool isTurnAround = LuaDLL.luaL_checkboolean(L, 2);
				marchArmy.IsTurnAround = isTurnAround;
				// Setters push nothing, so they return 0.
				result = 0;
			}
			catch (Exception e)
			{
				// A nil self gives the same message as the getter, because both index
				// IsTurnAround.
				result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index IsTurnAround on a nil value" : e.Message);
			}
			return result;
		}

	}
