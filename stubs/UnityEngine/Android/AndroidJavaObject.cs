// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: calls go to the C# stand-in registered for the
// Java class name (see AndroidJavaStandIn); an object returned from a call wraps the C# object the stand-in
// returned. A Java class with no stand-in throws AndroidJavaException, as a missing class does on a device.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly Type m_Class;
        internal readonly object m_Object;

        internal AndroidJavaObject(Type standIn)
        {
            m_Class = standIn;
        }

        internal AndroidJavaObject(object wrapped)
        {
            m_Object = wrapped;
            m_Class = wrapped.GetType();
        }

        public T Call<T>(string methodName, params object[] args) { return AndroidJavaStandIn.Return<T>(AndroidJavaStandIn.Call(m_Class, Target(), methodName, Args(args))); }
        public void CallStatic(string methodName, params object[] args) { AndroidJavaStandIn.Call(m_Class, null, methodName, Args(args)); }
        public T CallStatic<T>(string methodName, params object[] args) { return AndroidJavaStandIn.Return<T>(AndroidJavaStandIn.Call(m_Class, null, methodName, Args(args))); }
        public T GetStatic<T>(string fieldName) { return AndroidJavaStandIn.Return<T>(AndroidJavaStandIn.Get(m_Class, null, fieldName)); }

        public void Dispose() { }

        object Target()
        {
            if (m_Object == null) throw new AndroidJavaException("java.lang.NullPointerException: instance call on class " + m_Class.FullName);
            return m_Object;
        }

        // A params call with a single null argument arrives as a null array.
        static object[] Args(object[] args) { return args ?? new object[] { null }; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(AndroidJavaStandIn.Require(className)) { }
    }
}
