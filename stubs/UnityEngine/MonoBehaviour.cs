// Stand-in for Unity's MonoBehaviour: the engine's messages (Awake, OnEnable, Start, Update, ...) called by
// name whatever their access, coroutines, and Invoke/InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<Invocation> m_Invokes = new List<Invocation>();

        internal override void OnAwake() { Messages.Invoke(this, "Awake"); }
        internal override void OnEnabled() { Messages.Invoke(this, "OnEnable"); }
        internal override void OnDisabled() { Messages.Invoke(this, "OnDisable"); }
        internal override void OnDeactivated() { StopAllCoroutines(); }
        internal override void OnDestroyed() { m_Invokes.Clear(); Messages.Invoke(this, "OnDestroy"); }
        internal override void OnStart() { Messages.Invoke(this, "Start"); }
        internal override void OnUpdate() { Messages.Invoke(this, "Update"); }
        internal override void OnFixedUpdate() { Messages.Invoke(this, "FixedUpdate"); }
        internal override void OnLateUpdate() { Messages.Invoke(this, "LateUpdate"); }
        internal override void OnQuit() { Messages.Invoke(this, "OnApplicationQuit"); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            EngineHost.StartCoroutine(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = Messages.Call(this, methodName, value) as IEnumerator;
            if (routine == null) return null;
            var co = StartCoroutine(routine);
            if (co != null) co.MethodName = methodName;
            return co;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in m_Coroutines.ToArray()) if (co.Root == routine) co.Stop();
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(string methodName)
        {
            foreach (var co in m_Coroutines.ToArray()) if (co.MethodName == methodName) co.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (var co in m_Coroutines.ToArray()) co.Stop();
        }

        // ---- invoke ----
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_Invokes.Add(new Invocation { Method = methodName, At = Time.time + Math.Max(0f, time), Repeat = repeatRate });
            EngineHost.Register(this);
        }
        /// <summary>
        /// Only the form with no argument exists here; Unity's MonoBehaviour also has
        /// CancelInvoke(string) and IsInvoking.
        /// </summary>
        public void CancelInvoke() { m_Invokes.Clear(); }

        internal void RunInvokes()
        {
            foreach (var inv in m_Invokes.ToArray())
            {
                if (inv.At > Time.time || !m_Invokes.Contains(inv)) continue;
                if (inv.Repeat > 0f) inv.At += inv.Repeat; else m_Invokes.Remove(inv);
                // A name with no matching method does nothing here, because Messages.Invoke just
                // returns false; Unity logs an error that the method couldn't be called.
                Messages.Invoke(this, inv.Method);
            }
        }

        public static void print(object message) { Debug.Log(message); }

        internal class Invocation
        {
            public string Method;
            public float At;
            public float Repeat;
        }
    }

    // Calls a MonoBehaviour message by name (private, protected or public, declared anywhere in the hierarchy),
    // logging what it throws as the engine does.
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_Cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
            found = list.ToArray();
            s_Cache[key] = found;
            return found;
        }

        public static bool Invoke(object target, string name, object arg = null, bool withArg = false)
        {
            var methods = Find(target.GetType(), name);
            if (methods.Length == 0) return false;
            try { Call(target, methods, arg, withArg); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        public static object Call(object target, string name, object arg)
        {
            var methods = Find(target.GetType(), name);
            if (methods.Length == 0) return null;
            try { return Call(target, methods, arg, arg != null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static object Call(object target, MethodInfo[] methods, object arg, bool withArg)
        {
            MethodInfo m = null;
            if (withArg) m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
            if (m == null) m = methods.FirstOrDefault(x => x.GetParameters().Length == 0) ?? methods[0];
            var args = m.GetParameters().Length == 0 ? new object[0] : new[] { arg };
            return m.Invoke(m.IsStatic ? null : target, args);
        }
    }
}
