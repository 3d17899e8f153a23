// Stand-in for tolua#'s TypeChecker: whether the Lua arguments from `begin` on can be read as the
// given C# types (how the wraps pick an overload).
using System;
using KeraLua;
using UnityEngine;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public static class TypeChecker
    {
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            KLua l;
            LuaState state = LuaState.Get(L, out l);
            for (int i = 0; i < types.Length; i++)
            {
                if (!CheckType(state, l, begin + i, types[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool CheckType(LuaState state, KLua l, int pos, Type t)
        {
            if (t == typeof(object))
            {
                return true;
            }
            switch (l.Type(pos))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
                case LuaType.Number:
                    return t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr);
                case LuaType.String:
                    return t == typeof(string);
                case LuaType.Boolean:
                    return t == typeof(bool);
                case LuaType.Table:
                    return t == typeof(LuaTable) || t == typeof(Vector3) || t == typeof(Vector2);
                case LuaType.Function:
                    return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
                case LuaType.UserData:
                    object obj = state.GetObject(l, pos);
                    return obj == null ? !t.IsValueType : t.IsInstanceOfType(obj);
                default:
                    return false;
            }
        }
    }
}
