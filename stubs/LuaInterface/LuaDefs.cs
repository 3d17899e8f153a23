// Stand-in for tolua#'s basic declarations (LuaDLL.cs / LuaStatic.cs): the Lua value types, the
// registry pseudo-index and GC option of Lua 5.4, the C# function delegate the wraps register, and
// the AOT marker attribute the wraps carry.
using System;

namespace LuaInterface
{
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    public enum LuaGCOptions
    {
        LUA_GCCOLLECT = 2,
    }

    public static class LuaIndexes
    {
        // Lua 5.4's value (LUAI_MAXSTACK = 1000000), not 5.1's -10000.
        public const int LUA_REGISTRYINDEX = -1001000;
    }

    public delegate int LuaCSFunction(IntPtr luaState);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
