// Stand-in for tolua#'s ToLua: moving values between the Lua stack and C#. Numbers come to C# as
// double; integral numbers go to Lua as Lua integers (so 5.4 prints "3", not "3.0"); objects and
// enums go as userdata with their class table; Vector2/Vector3/Color go as plain tables
// {x=,y=,z=} / {r=,g=,b=,a=}; LuaTable/LuaFunction stand for Lua tables and functions.
using System;
using System.Globalization;
using KeraLua;
using UnityEngine;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    /// <summary>
    /// Converts values between a Lua stack and C#. The public methods take a raw IntPtr state, get
    /// the LuaState and KeraLua wrapper through LuaState.Get or KLua.FromIntPtr, and hand off to
    /// the internal PushVar, ToVar and CheckVar. ToVar maps a value by its Lua type alone. CheckVar
    /// matches the value against a requested C# type, turns nil or none into null, and on a
    /// mismatch raises a LuaException built by ArgError. Lua tables and functions become LuaTable
    /// or LuaFunction objects that hold a registry reference from MakeRef. Vector and color tables
    /// are read one field at a time with raw gets, and a missing or non-number field takes a
    /// default.
    /// </summary>
    public static class ToLua
    {
        public static void Push(IntPtr L, object obj)
        {
            KLua l;
            LuaState state = LuaState.Get(L, out l);
            PushVar(state, l, obj);
        }

        public static void Push(IntPtr L, Vector3 v)
        {
            PushVector3(KLua.FromIntPtr(L), v);
        }

        public static void Push(IntPtr L, Vector2 v)
        {
            PushVector2(KLua.FromIntPtr(L), v);
        }

        public static void PushObject(IntPtr L, object o)
        {
            KLua l;
            LuaState state = LuaState.Get(L, out l);
            if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null))
            {
                l.PushNil();
            }
            else
            {
                state.PushUserData(l, o);
            }
        }

        public static void PushValue(IntPtr L, ValueType v)
        {
            PushObject(L, v);
        }

        public static object ToObject(IntPtr L, int stackPos)
        {
            KLua l;
            LuaState state = LuaState.Get(L, out l);
            return ToVar(state, l, stackPos);
        }

        public static object ToVarObject(IntPtr L, int stackPos)
        {
            return ToObject(L, stackPos);
        }

        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            KLua l;
            LuaState state = LuaState.Get(L, out l);
            return CheckVar(state, l, stackPos, type);
        }

        public static UnityEngine.Object CheckUnityObject(IntPtr L, int stackPos, Type type)
        {
            return (UnityEngine.Object)CheckObject(L, stackPos, type);
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.String || t == LuaType.Number)
            {
                return ToString(L, stackPos);
            }
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            throw ArgError(l, stackPos, "string");
        }

        public static byte[] CheckByteBuffer(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            if (l.Type(stackPos) != LuaType.String)
            {
                throw ArgError(l, stackPos, "string");
            }
            return l.ToBuffer(stackPos);
        }

        public static string ToString(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            switch (l.Type(stackPos))
            {
                case LuaType.String:
                    return l.ToString(stackPos, false);
                case LuaType.Number:
                    // luaL_tolstring formats a copy; lua_tolstring would turn the slot into a string.
                    return l.ToString(stackPos, true);
                case LuaType.Nil:
                case LuaType.None:
                    return null;
                default:
                    object o = ToObject(L, stackPos);
                    return o != null ? o.ToString() : null;
            }
        }

        public static Vector3 ToVector3(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            return new Vector3(Field(l, stackPos, "x", 0f), Field(l, stackPos, "y", 0f), Field(l, stackPos, "z", 0f));
        }

        public static Vector2 ToVector2(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            return new Vector2(Field(l, stackPos, "x", 0f), Field(l, stackPos, "y", 0f));
        }

        public static Color ToColor(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            return new Color(Field(l, stackPos, "r", 0f), Field(l, stackPos, "g", 0f), Field(l, stackPos, "b", 0f), Field(l, stackPos, "a", 1f));
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int stackPos)
        {
            KLua l;
            LuaState state = LuaState.Get(L, out l);
            if (l.Type(stackPos) != LuaType.Function)
            {
                return null;
            }
            return new LuaFunction(state.MakeRef(l, stackPos), state);
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            LuaType t = l.Type(stackPos);
            if (t != LuaType.Function && t != LuaType.Nil && t != LuaType.None)
            {
                throw ArgError(l, stackPos, "function");
            }
            return ToLuaFunction(L, stackPos);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos)
        {
            KLua l;
            LuaState state = LuaState.Get(L, out l);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (t != LuaType.Table)
            {
                throw ArgError(l, stackPos, "table");
            }
            return new LuaTable(state.MakeRef(l, stackPos), state);
        }

        // __tostring of the class tables.
        public static int op_ToString(IntPtr L)
        {
            object obj = ToObject(L, 1);
            KLua.FromIntPtr(L).PushString(obj != null ? obj.ToString() : "null");
            return 1;
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = KLua.FromIntPtr(L).GetTop();
            if (n != count)
            {
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
            }
        }

        public static object[] ToParamsObject(IntPtr L, int stackPos, int count)
        {
            object[] list = new object[count < 0 ? 0 : count];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = ToObject(L, stackPos + i);
            }
            return list;
        }

        public static string[] CheckStringArray(IntPtr L, int stackPos)
        {
            KLua l;
            LuaState state = LuaState.Get(L, out l);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (t == LuaType.UserData && state.GetObject(l, stackPos) is string[])
            {
                return (string[])state.GetObject(l, stackPos);
            }
            if (t != LuaType.Table)
            {
                throw ArgError(l, stackPos, "string[]");
            }
            int pos = l.AbsIndex(stackPos);
            string[] list = new string[l.RawLen(pos)];
            for (int i = 0; i < list.Length; i++)
            {
                l.RawGetInteger(pos, i + 1);
                list[i] = CheckString(L, -1);
                l.Pop(1);
            }
            return list;
        }

        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos)
        {
            KLua l;
            LuaState state = LuaState.Get(L, out l);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (t == LuaType.UserData && state.GetObject(l, stackPos) is T[])
            {
                return (T[])state.GetObject(l, stackPos);
            }
            if (t != LuaType.Table)
            {
                throw ArgError(l, stackPos, typeof(T).FullName + "[]");
            }
            int pos = l.AbsIndex(stackPos);
            T[] list = new T[l.RawLen(pos)];
            for (int i = 0; i < list.Length; i++)
            {
                l.RawGetInteger(pos, i + 1);
                list[i] = (T)CheckVar(state, l, -1, typeof(T));
                l.Pop(1);
            }
            return list;
        }

        // ---- shared by the runtime ----

        internal static void PushNumber(KLua l, double d)
        {
            if (d == Math.Floor(d) && d >= -9007199254740992.0 && d <= 9007199254740992.0)
            {
                l.PushInteger((long)d);
            }
            else
            {
                l.PushNumber(d);
            }
        }

        internal static void PushVar(LuaState state, KLua l, object o)
        {
            if (o == null)
            {
                l.PushNil();
                return;
            }
            Type t = o.GetType();
            if (t.IsPrimitive)
            {
                if (o is bool)
                {
                    l.PushBoolean((bool)o);
                }
                else if (o is double || o is float)
                {
                    PushNumber(l, Convert.ToDouble(o));
                }
                else if (o is IntPtr)
                {
                    l.PushLightUserData((IntPtr)o);
                }
                else if (o is ulong)
                {
                    l.PushInteger(unchecked((long)(ulong)o));
                }
                else
                {
                    l.PushInteger(Convert.ToInt64(o));
                }
                return;
            }
            string s = o as string;
            if (s != null)
            {
                l.PushString(s);
                return;
            }
            LuaByteBuffer bb = o as LuaByteBuffer;
            if (bb != null)
            {
                l.PushBuffer(bb.buffer);
                return;
            }
            LuaBaseRef r = o as LuaBaseRef;
            if (r != null)
            {
                l.RawGetInteger(LuaRegistry.Index, r.reference);
                return;
            }
            if (t == typeof(Vector3))
            {
                PushVector3(l, (Vector3)o);
                return;
            }
            if (t == typeof(Vector2))
            {
                PushVector2(l, (Vector2)o);
                return;
            }
            if (t == typeof(Color))
            {
                Color c = (Color)o;
                l.CreateTable(0, 4);
                SetField(l, "r", c.r);
                SetField(l, "g", c.g);
                SetField(l, "b", c.b);
                SetField(l, "a", c.a);
                return;
            }
            if (o is UnityEngine.Object && (UnityEngine.Object)o == null)
            {
                l.PushNil();
                return;
            }
            state.PushUserData(l, o);
        }

        internal static object ToVar(LuaState state, KLua l, int index)
        {
            switch (l.Type(index))
            {
                case LuaType.Number:
                    return l.ToNumber(index);
                case LuaType.String:
                    return l.ToString(index, false);
                case LuaType.Boolean:
                    return l.ToBoolean(index);
                case LuaType.Table:
                    return new LuaTable(state.MakeRef(l, index), state);
                case LuaType.Function:
                    return new LuaFunction(state.MakeRef(l, index), state);
                case LuaType.UserData:
                    return state.GetObject(l, index);
                case LuaType.LightUserData:
                    return l.ToUserData(index);
                default:
                    return null;
            }
        }

        // A Lua value as the C# type a wrap asks for; nil gives null.
        internal static object CheckVar(LuaState state, KLua l, int index, Type type)
        {
            LuaType t = l.Type(index);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (type == typeof(object))
            {
                return ToVar(state, l, index);
            }
            switch (t)
            {
                case LuaType.UserData:
                    object obj = state.GetObject(l, index);
                    if (obj != null && type.IsInstanceOfType(obj))
                    {
                        return obj;
                    }
                    break;
                case LuaType.Function:
                    if (typeof(Delegate).IsAssignableFrom(type))
                    {
                        return global::DelegateFactory.CreateDelegate(type, new LuaFunction(state.MakeRef(l, index), state));
                    }
                    if (type.IsAssignableFrom(typeof(LuaFunction)))
                    {
                        return new LuaFunction(state.MakeRef(l, index), state);
                    }
                    break;
                case LuaType.Table:
                    if (type == typeof(Vector3))
                    {
                        return new Vector3(Field(l, index, "x", 0f), Field(l, index, "y", 0f), Field(l, index, "z", 0f));
                    }
                    if (type == typeof(Vector2))
                    {
                        return new Vector2(Field(l, index, "x", 0f), Field(l, index, "y", 0f));
                    }
                    if (type.IsAssignableFrom(typeof(LuaTable)))
                    {
                        return new LuaTable(state.MakeRef(l, index), state);
                    }
                    break;
                case LuaType.Number:
                    if (type.IsEnum)
                    {
                        return Enum.ToObject(type, (long)l.ToNumber(index));
                    }
                    if (type.IsPrimitive && type != typeof(bool) && type != typeof(IntPtr))
                    {
                        return Convert.ChangeType(l.ToNumber(index), type, CultureInfo.InvariantCulture);
                    }
                    break;
                case LuaType.String:
                    if (type == typeof(string))
                    {
                        return l.ToString(index, false);
                    }
                    break;
                case LuaType.Boolean:
                    if (type == typeof(bool))
                    {
                        return l.ToBoolean(index);
                    }
                    break;
            }
            throw ArgError(l, index, type.FullName);
        }

        // A C# value returned by Lua, as the type a delegate returns.
        internal static object ChangeType(object v, Type type)
        {
            if (type == typeof(object))
            {
                return v;
            }
            if (v == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(v))
            {
                return v;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, Convert.ToInt64(v));
            }
            return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
        }

        internal static LuaException ArgError(KLua l, int index, string expected)
        {
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", index, expected, l.TypeName(index)));
        }

        /// <summary>
        /// tolua# pushes a Vector3 through its Lua-side Vector3 class, so the value carries that
        /// class's metatable and methods; this stub pushes a bare table that has only x, y and z.
        /// </summary>
        private static void PushVector3(KLua l, Vector3 v)
        {
            l.CreateTable(0, 3);
            SetField(l, "x", v.x);
            SetField(l, "y", v.y);
            SetField(l, "z", v.z);
        }

        private static void PushVector2(KLua l, Vector2 v)
        {
            l.CreateTable(0, 2);
            SetField(l, "x", v.x);
            SetField(l, "y", v.y);
        }

        private static void SetField(KLua l, string key, float value)
        {
            l.PushString(key);
            PushNumber(l, value);
            l.RawSet(-3);
        }

        private static float Field(KLua l, int index, string key, float missing)
        {
            if (l.Type(index) != LuaType.Table)
            {
                return missing;
            }
            int pos = l.AbsIndex(index);
            l.PushString(key);
            float value = l.RawGet(pos) == LuaType.Number ? (float)l.ToNumber(-1) : missing;
            l.Pop(1);
            return value;
        }
    }
}
