// Stand-in for tolua#'s LuaTable: a Lua table C# reads (values as ToLua gives them: numbers as
// double, nested tables as LuaTable, missing keys as null).
using System.Collections;
using System.Collections.Generic;
using KeraLua;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public class LuaTable : LuaBaseRef
    {
        public LuaTable(int reference, LuaState state) : base(reference, state)
        {
        }

        public object this[string key]
        {
            get
            {
                CheckAlive();
                return luaState.GetField(reference, key);
            }
        }

        // 1-based, as Lua counts.
        public object this[int key]
        {
            get
            {
                CheckAlive();
                return luaState.GetField(reference, key);
            }
        }

        // #t, without __len.
        public int Length
        {
            get
            {
                CheckAlive();
                KLua l = luaState.lua;
                l.RawGetInteger(LuaRegistry.Index, reference);
                int n = l.RawLen(-1);
                l.Pop(1);
                return n;
            }
        }

        // Calls the table's function `name` as a method: t:name(args...). Returns its first
        // result, or null.
        public object CallFunc(string name, params object[] args)
        {
            CheckAlive();
            object[] results = luaState.CallFunc(reference, name, args);
            return results != null ? results[0] : null;
        }

        // A snapshot of the table's pairs, in lua_next order.
        public LuaDictTable ToDictTable()
        {
            CheckAlive();
            KLua l = luaState.lua;
            List<DictionaryEntry> entries = new List<DictionaryEntry>();
            int top = l.GetTop();
            l.RawGetInteger(LuaRegistry.Index, reference);
            l.PushNil();
            while (l.Next(top + 1))
            {
                entries.Add(new DictionaryEntry(ToLua.ToVar(luaState, l, -2), ToLua.ToVar(luaState, l, -1)));
                l.Pop(1);
            }
            l.SetTop(top);
            return new LuaDictTable(entries);
        }

        // t[1] .. t[#t].
        public object[] ToArray()
        {
            CheckAlive();
            KLua l = luaState.lua;
            int top = l.GetTop();
            l.RawGetInteger(LuaRegistry.Index, reference);
            object[] list = new object[l.RawLen(top + 1)];
            for (int i = 0; i < list.Length; i++)
            {
                l.RawGetInteger(top + 1, i + 1);
                list[i] = ToLua.ToVar(luaState, l, -1);
                l.Pop(1);
            }
            l.SetTop(top);
            return list;
        }
    }
}
