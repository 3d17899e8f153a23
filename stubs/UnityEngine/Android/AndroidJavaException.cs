// Stand-in for Unity's AndroidJavaException: a Java exception seen from C# (a missing stand-in class or member).
using System;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        internal AndroidJavaException(string message) : base(message) { }
    }
}
