// Stand-in for tolua#'s LuaState over the KeraLua package (real Lua 5.4): the VM, script loading
// from <Application.persistentDataPath>/Lua (the hot patch), then <Application.dataPath>/Lua, the
// registration API the *Wrap.cs files call (modules, class tables, functions, getters/setters,
// enums, constants), and the object table (tolua's translator) through which C# objects reach Lua
// as userdata (C# arrays indexed from 0, with Length).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;
using UnityEngine;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        public IntPtr L;

        internal KLua lua;

        private static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        private static LuaState last;

        // The one native entry point for every registered C# function; kept in a static field so
        // the delegate is never collected while Lua holds its pointer.
        private static readonly KeraLua.LuaFunction trampoline = Trampoline;

        // Registered C# functions, indexed by the closure's upvalue; the list keeps them alive.
        private readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
        // The error a C# function reported (luaL_error, luaL_throw, toluaL_exception) in the
        // current call; the trampoline hands it to Lua, which raises it.
        private string pendingError;

        // The object table: Lua userdata hold a slot index into `objects`.
        private readonly List<object> objects = new List<object>();
        private readonly Stack<int> freeSlots = new Stack<int>();
        private readonly Dictionary<object, int> objectSlots = new Dictionary<object, int>(new ObjectComparer());
        private readonly Dictionary<IntPtr, int> userdataSlots = new Dictionary<IntPtr, int>();

        // Class tables (the metatables of userdata) by C# type, as registry references.
        private readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        private readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();

        // Registration stack: the module or class table that RegFunction/RegVar fill.
        private readonly Stack<int> tableStack = new Stack<int>();
        private readonly Stack<bool> tableOwned = new Stack<bool>();

        // References that finalized LuaFunction/LuaTable objects gave back; freed by Collect.
        internal readonly ConcurrentQueue<int> pendingUnrefs = new ConcurrentQueue<int>();

        private readonly List<string> searchPaths = new List<string>();

        private readonly int errRef;
        private readonly int objsRef;
        private readonly int wrapRef;
        private readonly int newClassRef;
        private readonly int getPathRef;
        private readonly int setPathRef;
        private readonly int getRef;
        private readonly int callFuncRef;
        private readonly int tracebackRef;

        public LuaState()
        {
            lua = new KLua(true);
            lua.Encoding = Encoding.UTF8;
            L = lua.Handle;
            states[L] = this;
            // A hot patch writes its Lua files into the sandbox: they come before the app's own.
            searchPaths.Add(Path.Combine(Application.persistentDataPath, "Lua"));
            searchPaths.Add(Path.Combine(Application.dataPath, "Lua"));

            lua.NewTable();
            errRef = lua.Ref(LuaRegistry.Index);

            lua.NewTable();
            lua.NewTable();
            lua.PushString("v");
            lua.SetField(-2, "__mode");
            lua.SetMetaTable(-2);
            objsRef = lua.Ref(LuaRegistry.Index);

            if (lua.LoadString(LuaRuntimeScript.Source, "=LuaState") != LuaStatus.OK)
            {
                throw new LuaException(lua.ToString(-1, false));
            }
            lua.RawGetInteger(LuaRegistry.Index, errRef);
            PushRawFunction(lua, CollectObject);
            if (lua.PCall(2, 1, 0) != LuaStatus.OK)
            {
                throw new LuaException(lua.ToString(-1, false));
            }
            wrapRef = FieldRef("wrap");
            newClassRef = FieldRef("newclass");
            getPathRef = FieldRef("getpath");
            setPathRef = FieldRef("setpath");
            getRef = FieldRef("get");
            callFuncRef = FieldRef("callfunc");
            tracebackRef = FieldRef("traceback");
            lua.Pop(1);

            // Any object whose type has no registered class gets this one.
            ClassRef(typeof(object));
            // C# arrays, as tolua gives them to Lua: indexed from 0, with Length.
            lua.RawGetInteger(LuaRegistry.Index, ClassRef(typeof(Array)));
            lua.PushString("__index");
            PushFunction(lua, ArrayIndex);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        /// <summary>
        /// Only a number key (an index from 0, read through Array.GetValue) and the string Length
        /// are answered; any other key gives nil, so methods that tolua#'s System.Array wrap
        /// offers, such as ToTable, are not reachable here.
        /// </summary>
        private int ArrayIndex(IntPtr ptr)
        {
            KLua l = KLua.FromIntPtr(ptr);
            Array array = (Array)GetObject(l, 1);
            if (l.Type(2) == LuaType.Number)
            {
                ToLua.PushVar(this, l, array.GetValue((int)l.ToInteger(2)));
            }
            else if (l.Type(2) == LuaType.String && l.ToString(2, false) == "Length")
            {
                l.PushInteger(array.Length);
            }
            else
            {
                l.PushNil();
            }
            return 1;
        }

        private int FieldRef(string name)
        {
            lua.GetField(-1, name);
            return lua.Ref(LuaRegistry.Index);
        }

        internal static LuaState Get(IntPtr ptr, out KLua l)
        {
            l = KLua.FromIntPtr(ptr);
            IntPtr main = l.MainThread.Handle;
            LuaState s = last;
            if (s == null || s.L != main)
            {
                states.TryGetValue(main, out s);
                last = s;
            }
            return s;
        }

        internal static LuaState Get(IntPtr ptr)
        {
            KLua l;
            return Get(ptr, out l);
        }

        /// <summary>
        /// tolua#'s Start also loads its own base Lua scripts, tolua.lua among them; this stub's
        /// Start only puts the search folders ahead of the existing package.path, so each folder's
        /// ?.lua is tried before the default entries.
        /// </summary>
        public void Start()
        {
            // require() looks in the same folders as DoFile.
            StringBuilder path = new StringBuilder();
            foreach (string dir in searchPaths)
            {
                path.Append(Path.Combine(dir, "?.lua")).Append(';');
            }
            lua.GetGlobal("package");
            lua.GetField(-1, "path");
            path.Append(lua.ToString(-1, false));
            lua.Pop(1);
            lua.PushString(path.ToString());
            lua.SetField(-2, "path");
            lua.Pop(1);
        }

        public void OpenLibs(LuaCSFunction open)
        {
            open(L);
        }

        public void LuaSetTop(int newTop)
        {
            lua.SetTop(newTop);
        }

        public void LuaGetField(int index, string key)
        {
            lua.GetField(index, key);
        }

        public void LuaSetField(int index, string key)
        {
            lua.SetField(index, key);
        }

        public object[] DoFile(string fileName)
        {
            if (!fileName.EndsWith(".lua"))
            {
                fileName += ".lua";
            }
            foreach (string dir in searchPaths)
            {
                string full = Path.Combine(dir, fileName);
                if (File.Exists(full))
                {
                    return DoBuffer(File.ReadAllBytes(full), "@" + fileName);
                }
            }
            throw new LuaException(string.Format("cannot open {0}", fileName));
        }

        public object[] DoString(string chunk, string chunkName = "LuaState.cs")
        {
            return DoBuffer(Encoding.UTF8.GetBytes(chunk), chunkName);
        }

        private object[] DoBuffer(byte[] buffer, string chunkName)
        {
            int top = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, tracebackRef);
            if (lua.LoadBuffer(buffer, chunkName) != LuaStatus.OK)
            {
                string msg = ErrorText(lua, -1);
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            return EndCall(top, 0);
        }

        /// <summary>
        /// Each call takes a new registry reference and returns a new LuaFunction, whereas tolua#'s
        /// GetFunction keeps found functions by name and hands back the same object while it is
        /// alive; a path that does not reach a function gives null, with a warning unless beLogMiss
        /// is false.
        /// </summary>
        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            int top = PushPath(name);
            LuaFunction func = null;
            if (lua.Type(-1) == LuaType.Function)
            {
                func = new LuaFunction(lua.Ref(LuaRegistry.Index), this);
            }
            lua.SetTop(top);
            if (func == null && beLogMiss)
            {
                Debugger.LogWarning(string.Format("Lua function {0} not exists", name));
            }
            return func;
        }

        public LuaTable GetTable(string name, bool beLogMiss = true)
        {
            int top = PushPath(name);
            LuaTable table = null;
            if (lua.Type(-1) == LuaType.Table)
            {
                table = new LuaTable(lua.Ref(LuaRegistry.Index), this);
            }
            lua.SetTop(top);
            if (table == null && beLogMiss)
            {
                Debugger.LogWarning(string.Format("Lua table {0} not exists", name));
            }
            return table;
        }

        public object this[string fullPath]
        {
            get
            {
                int top = PushPath(fullPath);
                object o = ToLua.ToVar(this, lua, -1);
                lua.SetTop(top);
                return o;
            }
            set
            {
                int top = BeginCall(setPathRef);
                lua.PushString(fullPath);
                ToLua.PushVar(this, lua, value);
                EndCall(top, 2);
            }
        }

        public int LuaGC(LuaGCOptions what, int data = 0)
        {
            return lua.GarbageCollector((LuaGC)what, data);
        }

        // Frees the references of LuaFunction/LuaTable objects the C# GC finalized.
        public void Collect()
        {
            int reference;
            while (pendingUnrefs.TryDequeue(out reference))
            {
                Unref(reference);
            }
        }

        public void Dispose()
        {
            if (lua == null)
            {
                return;
            }
            // Closing runs every userdata's __gc, which still finds this state.
            lua.Dispose();
            states.Remove(L);
            if (last == this)
            {
                last = null;
            }
            lua = null;
            L = IntPtr.Zero;
        }

        // ---- registration (what LuaBinder and the *Wrap.Register methods call) ----

        public void BeginModule(string name)
        {
            if (name == null)
            {
                lua.PushGlobalTable();
            }
            else
            {
                PushCurrentTable();
                lua.PushString(name);
                if (lua.RawGet(-2) != LuaType.Table)
                {
                    lua.Pop(1);
                    lua.NewTable();
                    lua.PushString(name);
                    lua.PushCopy(-2);
                    lua.RawSet(-4);
                }
                lua.Remove(-2);
            }
            tableStack.Push(lua.Ref(LuaRegistry.Index));
            tableOwned.Push(true);
        }

        public void EndModule()
        {
            PopTable();
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            if (name == null)
            {
                name = t.Name;
            }
            int cref = ClassRef(t);
            if (baseType != null)
            {
                int bref = ClassRef(baseType);
                lua.RawGetInteger(LuaRegistry.Index, cref);
                lua.PushString(".base");
                lua.RawGetInteger(LuaRegistry.Index, bref);
                lua.RawSet(-3);
                lua.Pop(1);
            }

            // parent[name] = class table; a plain table already there (a module of nested types
            // opened before the class) gives its entries to the class table.
            PushCurrentTable();
            lua.RawGetInteger(LuaRegistry.Index, cref);
            lua.PushString(name);
            if (lua.RawGet(-3) == LuaType.Table && !lua.RawEqual(-1, -2))
            {
                lua.PushString(".get");
                if (lua.RawGet(-2) == LuaType.Nil)
                {
                    lua.Pop(1);
                    lua.PushNil();
                    while (lua.Next(-2))
                    {
                        lua.PushCopy(-2);
                        lua.Insert(-2);
                        lua.RawSet(-5);
                    }
                }
                else
                {
                    lua.Pop(1);
                }
            }
            lua.Pop(1);
            lua.PushString(name);
            lua.Insert(-2);
            lua.RawSet(-3);
            lua.Pop(1);

            tableStack.Push(cref);
            tableOwned.Push(false);
            metaCache.Clear();
        }

        public void EndClass()
        {
            PopTable();
        }

        public void BeginEnum(Type t)
        {
            BeginClass(t, null, null);
        }

        public void EndEnum()
        {
            EndClass();
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            PushCurrentTable();
            lua.PushString(name);
            PushFunction(lua, func);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            PushCurrentTable();
            if (get != null)
            {
                RegAccessor(".get", name, get);
            }
            if (set != null)
            {
                RegAccessor(".set", name, set);
            }
            lua.Pop(1);
        }

        private void RegAccessor(string kind, string name, LuaCSFunction func)
        {
            lua.PushString(kind);
            lua.RawGet(-2);
            lua.PushString(name);
            PushFunction(lua, func);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        public void RegConstant(string name, double d)
        {
            PushCurrentTable();
            lua.PushString(name);
            ToLua.PushNumber(lua, d);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        private void PushCurrentTable()
        {
            if (tableStack.Count == 0)
            {
                lua.PushGlobalTable();
            }
            else
            {
                lua.RawGetInteger(LuaRegistry.Index, tableStack.Peek());
            }
        }

        private void PopTable()
        {
            int reference = tableStack.Pop();
            if (tableOwned.Pop())
            {
                lua.Unref(LuaRegistry.Index, reference);
            }
        }

        private int ClassRef(Type t)
        {
            int reference;
            if (!classRefs.TryGetValue(t, out reference))
            {
                int top = BeginCall(newClassRef);
                lua.PCall(0, 1, top + 1);
                reference = lua.Ref(LuaRegistry.Index);
                lua.SetTop(top);
                classRefs[t] = reference;
                metaCache.Clear();
            }
            return reference;
        }

        // The class table of the nearest registered type in t's base chain.
        private int MetaRef(Type t)
        {
            int reference;
            if (metaCache.TryGetValue(t, out reference))
            {
                return reference;
            }
            Type c = t;
            while (c != null && !classRefs.TryGetValue(c, out reference))
            {
                c = c.BaseType;
            }
            if (c == null)
            {
                reference = classRefs[typeof(object)];
            }
            metaCache[t] = reference;
            return reference;
        }

        // ---- C# functions seen from Lua ----

        private void PushRawFunction(KLua l, LuaCSFunction func)
        {
            functions.Add(func);
            l.PushInteger(functions.Count - 1);
            l.PushCClosure(trampoline, 1);
        }

        // Pushes a Lua function that calls func and raises the error func reports.
        internal void PushFunction(KLua l, LuaCSFunction func)
        {
            int top = BeginCall(wrapRef);
            PushRawFunction(lua, func);
            lua.PCall(1, 1, top + 1);
            lua.Remove(-2);
            if (l != lua)
            {
                lua.XMove(l, 1);
            }
        }

        private static int Trampoline(IntPtr ptr)
        {
            KLua l;
            LuaState state = Get(ptr, out l);
            LuaCSFunction func = state.functions[(int)l.ToInteger(KLua.UpValueIndex(1))];
            string saved = state.pendingError;
            state.pendingError = null;
            int n;
            try
            {
                n = func(ptr);
            }
            catch (Exception e)
            {
                state.SetError(e.Message);
                n = 0;
            }
            string error = state.pendingError;
            state.pendingError = saved;
            if (error != null)
            {
                l.RawGetInteger(LuaRegistry.Index, state.errRef);
                l.PushString(error);
                return 2;
            }
            return n;
        }

        // The first error reported in a call wins, as the first luaL_error would have jumped.
        internal void SetError(string message)
        {
            if (pendingError == null)
            {
                pendingError = message ?? "error";
            }
        }

        // ---- the object table ----

        internal void PushUserData(KLua l, object o)
        {
            bool cached = !(o is ValueType) || o is Enum;
            int slot;
            if (cached && objectSlots.TryGetValue(o, out slot))
            {
                l.RawGetInteger(LuaRegistry.Index, objsRef);
                if (l.RawGetInteger(-1, slot) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(2);
            }

            if (freeSlots.Count > 0)
            {
                slot = freeSlots.Pop();
                objects[slot] = o;
            }
            else
            {
                slot = objects.Count;
                objects.Add(o);
            }
            IntPtr p = l.NewUserData(4);
            Marshal.WriteInt32(p, slot);
            userdataSlots[p] = slot;
            l.RawGetInteger(LuaRegistry.Index, MetaRef(o.GetType()));
            l.SetMetaTable(-2);
            if (cached)
            {
                objectSlots[o] = slot;
                l.RawGetInteger(LuaRegistry.Index, objsRef);
                l.PushCopy(-2);
                l.RawSetInteger(-2, slot);
                l.Pop(1);
            }
        }

        internal object GetObject(KLua l, int index)
        {
            int slot;
            IntPtr p = l.ToUserData(index);
            if (p != IntPtr.Zero && userdataSlots.TryGetValue(p, out slot))
            {
                return objects[slot];
            }
            return null;
        }

        // __gc of every class table: frees the object's slot.
        private int CollectObject(IntPtr ptr)
        {
            KLua l = KLua.FromIntPtr(ptr);
            IntPtr p = l.ToUserData(1);
            int slot;
            if (p != IntPtr.Zero && userdataSlots.TryGetValue(p, out slot))
            {
                userdataSlots.Remove(p);
                object o = objects[slot];
                int current;
                if (o != null && objectSlots.TryGetValue(o, out current) && current == slot)
                {
                    objectSlots.Remove(o);
                }
                objects[slot] = null;
                freeSlots.Push(slot);
            }
            return 0;
        }

        private sealed class ObjectComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b)
            {
                return a is Enum ? a.Equals(b) : ReferenceEquals(a, b);
            }

            public int GetHashCode(object o)
            {
                return o is Enum ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
            }
        }

        // ---- C# calling Lua (always protected, on the main thread) ----

        internal int MakeRef(KLua l, int index)
        {
            l.PushCopy(index);
            return l.Ref(LuaRegistry.Index);
        }

        internal void Unref(int reference)
        {
            if (lua != null)
            {
                lua.Unref(LuaRegistry.Index, reference);
            }
        }

        // Pushes the traceback handler and the referenced function; returns the old top.
        internal int BeginCall(int funcRef)
        {
            int top = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, tracebackRef);
            lua.RawGetInteger(LuaRegistry.Index, funcRef);
            return top;
        }

        // Calls what BeginCall set up with nargs pushed arguments; returns the results, or null
        // when there are none, and throws a LuaException on a Lua error.
        internal object[] EndCall(int top, int nargs)
        {
            if (lua.PCall(nargs, -1, top + 1) != LuaStatus.OK)
            {
                string msg = ErrorText(lua, -1);
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            int n = lua.GetTop() - top - 1;
            object[] results = null;
            if (n > 0)
            {
                results = new object[n];
                for (int i = 0; i < n; i++)
                {
                    results[i] = ToLua.ToVar(this, lua, top + 2 + i);
                }
            }
            lua.SetTop(top);
            return results;
        }

        private static string ErrorText(KLua l, int index)
        {
            if (l.Type(index) == LuaType.String || l.Type(index) == LuaType.Number)
            {
                return l.ToString(index, false);
            }
            return "error object is a " + l.TypeName(index) + " value";
        }

        // Pushes the value at a dotted global path (nil when missing); returns the old top.
        private int PushPath(string name)
        {
            int top = BeginCall(getPathRef);
            lua.PushString(name);
            if (lua.PCall(1, 1, top + 1) != LuaStatus.OK)
            {
                string msg = ErrorText(lua, -1);
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            return top;
        }

        internal object[] CallRef(int funcRef, object[] args)
        {
            int top = BeginCall(funcRef);
            int n = PushArgs(args);
            return EndCall(top, n);
        }

        internal object[] CallFunc(int tableRef, string name, object[] args)
        {
            int top = BeginCall(callFuncRef);
            lua.RawGetInteger(LuaRegistry.Index, tableRef);
            lua.PushString(name);
            int n = PushArgs(args);
            return EndCall(top, n + 2);
        }

        internal object GetField(int tableRef, object key)
        {
            int top = BeginCall(getRef);
            lua.RawGetInteger(LuaRegistry.Index, tableRef);
            ToLua.PushVar(this, lua, key);
            object[] r = EndCall(top, 2);
            return r != null ? r[0] : null;
        }

        // Calls a global function when the scripts define it (the looper's per-frame calls).
        internal void CallGlobal(string name, params object[] args)
        {
            int top = PushPath(name);
            if (lua.Type(-1) != LuaType.Function)
            {
                lua.SetTop(top);
                return;
            }
            // The stack now holds the traceback handler and the function, as BeginCall leaves it.
            int n = PushArgs(args);
            EndCall(top, n);
        }

        private int PushArgs(object[] args)
        {
            if (args == null)
            {
                return 0;
            }
            lua.CheckStack(args.Length + 2);
            for (int i = 0; i < args.Length; i++)
            {
                ToLua.PushVar(this, lua, args[i]);
            }
            return args.Length;
        }
    }
}
