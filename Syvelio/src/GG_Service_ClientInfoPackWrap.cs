/*
 * Exposes TORVITRO.Service.ClientInfoPack to Lua as a class with a zero-argument constructor, a
 * string conversion and read-only fields. Register binds each Lua name to a static callback. When
 * Lua calls one of these callbacks with its state pointer, the callback reads its arguments from
 * the Lua stack, touches the C# object, pushes its result back and returns how many values it
 * pushed. Every getter follows the same path: take the object from stack slot 1, cast it, read one
 * property, and push it with the Lua push call that matches the property's C# type. Exceptions
 * raised inside a callback are caught and reported to Lua as errors.
 */
using System;
using LuaInterface;

public class GG_Service_ClientInfoPackWrap
{
	/// <summary>
	/// Declares the class inside a BeginClass/EndClass pair. Each RegVar passes null as its setter,
	/// so Lua code can read these twenty-two fields but has no setter to assign through.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Registers under the C# type with object as its base type; the functions and fields
		// registered after this line belong to that class until EndClass.
		L.BeginClass(typeof(TORVITRO.Service.ClientInfoPack), typeof(object), null);
		L.RegFunction("New", _CreateGG_Service_ClientInfoPack);
		// Lua's tostring on an instance is routed to ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("DeviceMode", get_DeviceMode, null);
		L.RegVar("DeviceName", get_DeviceName, null);
		L.RegVar("DeviceIdentifier", get_DeviceIdentifier, null);
		L.RegVar("GraphicsDeviceId", get_GraphicsDeviceId, null);
		L.RegVar("GraphicsDeviceName", get_GraphicsDeviceName, null);
		L.RegVar("GraphicsDeviceType", get_GraphicsDeviceType, null);
		L.RegVar("GraphicsDeviceVendor", get_GraphicsDeviceVendor, null);
		L.RegVar("GraphicsDeviceVersion", get_GraphicsDeviceVersion, null);
		L.RegVar("GraphicsMemorySize", get_GraphicsMemorySize, null);
		L.RegVar("OperatingSystem", get_OperatingSystem, null);
		L.RegVar("ProcessorCount", get_ProcessorCount, null);
		L.RegVar("ProcessorFrequency", get_ProcessorFrequency, null);
		L.RegVar("ProcessorType", get_ProcessorType, null);
		L.RegVar("DoesSupportGyroscope", get_DoesSupportGyroscope, null);
		L.RegVar("DoesSupportLocationService", get_DoesSupportLocationService, null);
		L.RegVar("SystemMemorySize", get_SystemMemorySize, null);
		L.RegVar("NetworkReachability", get_NetworkReachability, null);
		L.RegVar("ResolutionWidth", get_ResolutionWidth, null);
		L.RegVar("ResolutionHeight", get_ResolutionHeight, null);
		L.RegVar("ResolutionRefreshRate", get_ResolutionRefreshRate, null);
		L.RegVar("Nation", get_Nation, null);
		L.RegVar("Carrier", get_Carrier, null);
		L.EndClass();
	}

	/// <summary>
	/// Backs Lua's New. lua_gettop gives the number of arguments on the stack, and only a call with
	/// none builds an object: New() pushes one new ClientInfoPack and returns 1, while New(5) has a
	/// count of 1 and raises the invalid-arguments Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGG_Service_ClientInfoPack(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				TORVITRO.Service.ClientInfoPack obj = new TORVITRO.Service.ClientInfoPack();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GG.Service.ClientInfoPack.New");
			}
		}
		catch (Exception e)
		{
			// Any exception from construction or pushing is reported back to Lua as an error
			// through toluaL_exception.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Read-only accessor for DeviceMode: Lua passes the instance in the first stack slot, and the
	/// property's string is pushed as the single result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DeviceMode(IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver from other failures.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 holds nil, o is null and the cast yields null, so reading DeviceMode
			// throws NullReferenceException and the catch reports the nil-value message. If slot 1
			// holds an object of another type, the cast itself throws InvalidCastException, and
			// because o is not null the exception's own message is reported instead.
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.DeviceMode;
			LuaDLL.lua_pushstring(L, ret);
			// Returning 1 tells Lua that one value was left on the stack as the result.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DeviceMode on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Same path as the DeviceMode getter, reading DeviceName; a nil receiver gets the
	/// DeviceName-specific message built in the catch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DeviceName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.DeviceName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DeviceName on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes DeviceIdentifier as a Lua string. No argument count is checked, so only stack slot 1
	/// is read and any further arguments are ignored.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DeviceIdentifier(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.DeviceIdentifier;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DeviceIdentifier on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// First integer field: the C# int is pushed with lua_pushinteger, so Lua sees a number rather
	/// than a string.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GraphicsDeviceId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			int ret = obj.GraphicsDeviceId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GraphicsDeviceId on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushes GraphicsDeviceName as a string, read from whichever ClientInfoPack sits in slot 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GraphicsDeviceName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.GraphicsDeviceName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GraphicsDeviceName on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// GraphicsDeviceType is an int on the C# side, so it reaches Lua as a number, not as a name.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GraphicsDeviceType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			int ret = obj.GraphicsDeviceType;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GraphicsDeviceType on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// String getter for GraphicsDeviceVendor, with the same nil-receiver handling as the other
	/// getters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GraphicsDeviceVendor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.GraphicsDeviceVendor;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GraphicsDeviceVendor on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// String getter for GraphicsDeviceVersion; the value is pushed exactly as stored, with no
	/// formatting.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GraphicsDeviceVersion(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.GraphicsDeviceVersion;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GraphicsDeviceVersion on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Pushed as an integer; the value is not converted or scaled here, so Lua sees exactly the
	/// stored int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GraphicsMemorySize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			int ret = obj.GraphicsMemorySize;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GraphicsMemorySize on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// String getter for OperatingSystem.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_OperatingSystem(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.OperatingSystem;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OperatingSystem on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// A pack whose ProcessorCount was never assigned yields 0 here, because the int property keeps
	/// its default.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ProcessorCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			int ret = obj.ProcessorCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ProcessorCount on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Integer getter for ProcessorFrequency, pushed unchanged.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ProcessorFrequency(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			int ret = obj.ProcessorFrequency;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ProcessorFrequency on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// String getter for ProcessorType.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ProcessorType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.ProcessorType;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ProcessorType on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Boolean fields are pushed with lua_pushboolean, so Lua receives true or false; a pack whose
	/// flag was never set reports false, not nil.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DoesSupportGyroscope(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			bool ret = obj.DoesSupportGyroscope;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DoesSupportGyroscope on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Boolean getter for DoesSupportLocationService, following the same rule as the gyroscope
	/// flag.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DoesSupportLocationService(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			bool ret = obj.DoesSupportLocationService;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index DoesSupportLocationService on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Integer getter for SystemMemorySize, pushed unchanged.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SystemMemorySize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			int ret = obj.SystemMemorySize;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SystemMemorySize on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// NetworkReachability is a string on this type, so it reaches Lua as text rather than as a
	/// number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NetworkReachability(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.NetworkReachability;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index NetworkReachability on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Width, height and refresh rate are three separate integer fields, so a Lua script reads each
	/// one with its own call.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ResolutionWidth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			int ret = obj.ResolutionWidth;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ResolutionWidth on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Integer getter for ResolutionHeight.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ResolutionHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			int ret = obj.ResolutionHeight;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ResolutionHeight on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Integer getter for ResolutionRefreshRate.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ResolutionRefreshRate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			int ret = obj.ResolutionRefreshRate;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ResolutionRefreshRate on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// String getter for Nation.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Nation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.Nation;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Nation on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Last registered field. Like the others it has no setter in Register, so it is read-only from
	/// Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Carrier(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TORVITRO.Service.ClientInfoPack obj = (TORVITRO.Service.ClientInfoPack)o;
			string ret = obj.Carrier;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Carrier on a nil value" : e.Message);
		}
	}
}
