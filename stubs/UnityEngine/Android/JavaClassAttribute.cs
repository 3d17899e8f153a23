// Marks a plain C# class as the stand-in for a Java class that the game reaches through AndroidJavaClass /
// AndroidJavaObject: [JavaClass("com.norravel.utils.ClipboardBridge")]. Its methods, fields and properties are
// named as the Java ones (static for CallStatic/GetStatic, instance for Call/Get); see AndroidJavaStandIn.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string className) { ClassName = className; }
        public string ClassName { get; private set; }
    }
}
