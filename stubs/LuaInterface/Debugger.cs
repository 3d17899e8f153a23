// Stand-in for tolua#'s LuaInterface.Debugger: log lines go to the engine's Debug log.
using UnityEngine;

namespace LuaInterface
{
    public static class Debugger
    {
        public static void Log(string str)
        {
            Debug.Log(str);
        }

        public static void LogWarning(string str)
        {
            Debug.LogWarning(str);
        }

        public static void LogError(string str)
        {
            Debug.LogError(str);
        }
    }
}
