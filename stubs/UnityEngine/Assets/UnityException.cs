// Stand-in for Unity's engine exceptions: UnityException and MissingComponentException.
using System;

namespace UnityEngine
{
    public class UnityException : SystemException
    {
        public UnityException(string message) : base(message) { }
    }

    public class MissingComponentException : SystemException
    {
        public MissingComponentException(string message) : base(message) { }
    }
}
