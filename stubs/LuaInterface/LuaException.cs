// Stand-in for tolua#'s LuaException: a Lua error seen from C#.
using System;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
