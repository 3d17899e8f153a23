/*
 * Thin static wrappers over UnityEngine.Debug, so that logging goes through one place.
 */
using UnityEngine;

namespace Syvelio.Util
{
    /// <summary>
    /// 日志输出, 转到 UnityEngine.Debug; CLog 带颜色标记
    /// </summary>
    public static class Logger
    {
        public enum Color
        {
            Red,
        }

        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }

        public static void CLog(string message, Color color)
        {
            // Uses the enum name in lower case as a rich-text colour: Red with "hi" logs
            // <color=red>hi</color>.
            Debug.Log(string.Format("<color={0}>{1}</color>", color.ToString().ToLower(), message));
        }
    }
}
