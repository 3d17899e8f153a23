// Stand-in for the Java side of Unity's Android bridge: the registry of [JavaClass] stand-ins (plain C# classes
// in any loaded assembly, found by scanning the AppDomain), the reflection dispatch that AndroidJavaObject and
// AndroidJavaClass use (a member of the Java name; methods matched by argument count and convertible types),
// and UnitySendMessage, by which a stand-in answers the game as the native side would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class AndroidJavaStandIn
    {
        static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>(StringComparer.Ordinal);
        static readonly HashSet<Assembly> s_Scanned = new HashSet<Assembly>();

        /// <summary>Delivers a message to a GameObject's method on the main thread, as UnityPlayer.UnitySendMessage does.</summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            EngineHost.Post(() =>
            {
                var go = GameObject.Find(gameObjectName);
                if (go == null)
                {
                    Debug.LogWarning("SendMessage: object " + gameObjectName + " not found!");
                    return;
                }
                go.SendMessage(methodName, message);
            });
        }

        /// <summary>The stand-in class registered for a Java class name, or null.</summary>
        public static Type Find(string className)
        {
            lock (s_Classes)
            {
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!s_Scanned.Add(asm)) continue;
                    if (asm != typeof(JavaClassAttribute).Assembly && !asm.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine")) continue;
                    foreach (var type in AssetFiles.LoadableTypes(asm))
                        foreach (JavaClassAttribute a in type.GetCustomAttributes(typeof(JavaClassAttribute), false))
                            s_Classes[a.ClassName] = type;
                }
                Type found;
                return s_Classes.TryGetValue(className, out found) ? found : null;
            }
        }

        internal static Type Require(string className)
        {
            var type = Find(className);
            if (type == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return type;
        }

        // ---- dispatch ----

        internal static object Call(Type type, object target, string name, object[] args)
        {
            var flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var methods = type.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethodDefinition);
            foreach (var method in Ranked(methods, args))
            {
                object[] converted;
                if (TryConvert(method.GetParameters(), args, out converted)) return method.Invoke(target, converted);
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (target == null ? "static " : "") + "method with name='" + name + "' and " + args.Length + " arguments in class " + JavaName(type));
        }

        internal static object Get(Type type, object target, string name)
        {
            var member = Member(type, target, name);
            var field = member as FieldInfo;
            return field != null ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
        }

        static MemberInfo Member(Type type, object target, string name)
        {
            var flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var member = (MemberInfo)type.GetField(name, flags) ?? type.GetProperty(name, flags);
            if (member == null)
                throw new AndroidJavaException("java.lang.NoSuchFieldError: no " + (target == null ? "static " : "") + "field with name='" + name + "' in class " + JavaName(type));
            return member;
        }

        // The return value as the caller asked for it: an AndroidJavaObject wraps the C# object.
        internal static T Return<T>(object value)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
                return value == null || value is T ? (T)value : (T)(object)new AndroidJavaObject(value);
            if (value == null) return default(T);
            if (value is T) return (T)value;
            return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        static string JavaName(Type type)
        {
            var a = (JavaClassAttribute)type.GetCustomAttributes(typeof(JavaClassAttribute), false).FirstOrDefault();
            return a != null ? a.ClassName : type.FullName;
        }

        // Candidates with the right parameter count, those whose parameter types are exactly the arguments' first.
        static IEnumerable<T> Ranked<T>(IEnumerable<T> candidates, object[] args) where T : MethodBase
        {
            return candidates.Where(m => m.GetParameters().Length == args.Length)
                .OrderBy(m => m.GetParameters().Where((p, i) => args[i] == null || p.ParameterType != args[i].GetType()).Count());
        }

        static bool TryConvert(ParameterInfo[] ps, object[] args, out object[] converted)
        {
            converted = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                if (!TryConvert(Unwrap(args[i], ps[i].ParameterType), ps[i].ParameterType, out converted[i])) return false;
            return true;
        }

        // An AndroidJavaObject argument stands for the C# object it wraps, unless the stand-in takes the wrapper.
        static object Unwrap(object arg, Type parameterType)
        {
            var wrapper = arg as AndroidJavaObject;
            return wrapper != null && !parameterType.IsInstanceOfType(wrapper) ? wrapper.m_Object : arg;
        }

        static bool TryConvert(object arg, Type type, out object converted)
        {
            converted = arg;
            if (arg == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (type.IsInstanceOfType(arg)) return true;
            // Widening and narrowing between Java's number types; strings and booleans convert to nothing else.
            if (arg is IConvertible && !(arg is string) && !(arg is bool) && type.IsPrimitive && type != typeof(bool))
            {
                try { converted = System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture); return true; }
                catch (InvalidCastException) { }
                catch (OverflowException) { }
            }
            return false;
        }
    }
}
