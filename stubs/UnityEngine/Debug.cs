// Stand-in for Unity's Debug and its logger: messages that the logger's filter lets through go to standard
// output (errors and exceptions to standard error) and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    /// <summary>
    /// Takes no log handler, unlike Unity's Logger, whose constructor requires one. Log simply
    /// forwards to Debug.Log.
    /// </summary>
    public class Logger
    {
        public LogType filterLogType { get; set; } = LogType.Log;
        public bool logEnabled { get; set; } = true;

        public void Log(object message) { Debug.Log(message); }

        public bool IsLogTypeAllowed(LogType logType)
        {
            if (!logEnabled) return false;
            if (logType == LogType.Exception) return true;
            if (filterLogType == LogType.Exception) return false;
            return logType <= filterLogType;
        }
    }

    public static class Debug
    {
        static readonly Logger s_Logger = new Logger();
        public static Logger logger { get { return s_Logger; } }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception)
        {
            EngineHost.Log(exception);
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        static void Write(LogType type, object message, string stack = "")
        {
            var text = message == null ? "Null" : message.ToString();
            if (s_Logger.IsLogTypeAllowed(type))
            {
                if (type == LogType.Log || type == LogType.Warning) Console.Out.WriteLine(text);
                else Console.Error.WriteLine(type + ": " + text);
                Application.RaiseLog(text, stack ?? "", type);
            }
        }
    }
}
