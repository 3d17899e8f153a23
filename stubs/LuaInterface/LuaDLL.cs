// Stand-in for tolua#'s LuaDLL: the lua_*/luaL_*/tolua_* calls the wraps and LuaManager make, over
// KeraLua (Lua 5.4). Errors are never raised here by longjmp: luaL_error, luaL_throw and
// toluaL_exception record the error, the registered function returns, and its Lua wrapper raises
// it; the luaL_check* calls throw a LuaException, which the wraps' catch blocks report the same
// way. The native modules LuaManager opens (pb, sproto.core, protobuf.c, lpeg, bit, socket.core,
// cjson, cjson.safe) are not in KeraLua and no shipped script uses them: each opens as an empty
// module, left on the stack and stored in package.loaded.
using System;
using KeraLua;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr luaState)
        {
            return KLua.FromIntPtr(luaState).GetTop();
        }

        public static LuaTypes lua_type(IntPtr luaState, int index)
        {
            return (LuaTypes)(int)KLua.FromIntPtr(luaState).Type(index);
        }

        public static double lua_tonumber(IntPtr luaState, int index)
        {
            return KLua.FromIntPtr(luaState).ToNumber(index);
        }

        public static bool lua_toboolean(IntPtr luaState, int index)
        {
            return KLua.FromIntPtr(luaState).ToBoolean(index);
        }

        public static void lua_pushboolean(IntPtr luaState, bool value)
        {
            KLua.FromIntPtr(luaState).PushBoolean(value);
        }

        // Integral values go as Lua integers, as 5.1 showed them ("3", not 5.4's "3.0").
        public static void lua_pushnumber(IntPtr luaState, double number)
        {
            ToLua.PushNumber(KLua.FromIntPtr(luaState), number);
        }

        public static void lua_pushinteger(IntPtr luaState, long n)
        {
            KLua.FromIntPtr(luaState).PushInteger(n);
        }

        public static void lua_pushstring(IntPtr luaState, string str)
        {
            KLua l = KLua.FromIntPtr(luaState);
            if (str == null)
            {
                l.PushNil();
            }
            else
            {
                l.PushString(str);
            }
        }

        public static double luaL_checknumber(IntPtr luaState, int stackPos)
        {
            KLua l = KLua.FromIntPtr(luaState);
            double? d = l.ToNumberX(stackPos);
            if (d == null)
            {
                throw ToLua.ArgError(l, stackPos, "number");
            }
            return d.Value;
        }

        public static bool luaL_checkboolean(IntPtr luaState, int stackPos)
        {
            KLua l = KLua.FromIntPtr(luaState);
            if (l.Type(stackPos) != LuaType.Boolean)
            {
                throw ToLua.ArgError(l, stackPos, "boolean");
            }
            return l.ToBoolean(stackPos);
        }

        public static int luaL_throw(IntPtr luaState, string message)
        {
            LuaState.Get(luaState).SetError(message);
            return 0;
        }

        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            LuaState.Get(L).SetError(msg ?? e.Message);
            return 0;
        }

        public static int luaopen_pb(IntPtr L)
        {
            return OpenEmptyModule(L, "pb");
        }

        public static int luaopen_sproto_core(IntPtr L)
        {
            return OpenEmptyModule(L, "sproto.core");
        }

        public static int luaopen_protobuf_c(IntPtr L)
        {
            return OpenEmptyModule(L, "protobuf.c");
        }

        public static int luaopen_lpeg(IntPtr L)
        {
            return OpenEmptyModule(L, "lpeg");
        }

        public static int luaopen_bit(IntPtr L)
        {
            return OpenEmptyModule(L, "bit");
        }

        public static int luaopen_socket_core(IntPtr L)
        {
            return OpenEmptyModule(L, "socket.core");
        }

        public static int luaopen_cjson(IntPtr L)
        {
            return OpenEmptyModule(L, "cjson");
        }

        public static int luaopen_cjson_safe(IntPtr L)
        {
            return OpenEmptyModule(L, "cjson.safe");
        }

        private static int OpenEmptyModule(IntPtr L, string name)
        {
            KLua l = KLua.FromIntPtr(L);
            l.NewTable();
            l.GetField(LuaRegistry.Index, "_LOADED");
            l.PushCopy(-2);
            l.SetField(-2, name);
            l.Pop(1);
            return 1;
        }
    }
}
