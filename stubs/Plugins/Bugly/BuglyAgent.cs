// Stand-in for the Bugly crash-reporting SDK's BuglyAgent (Unity plugin): once the exception handler is on, it
// records as a crash report every exception and error that reaches Application.logMessageReceived (the real
// SDK uploads them; nothing leaves the machine here).
using System.Collections.Generic;
using UnityEngine;

public static class BuglyAgent
{
    public static readonly List<string> Reports = new List<string>();

    public static void ConfigDebugMode(bool enable)
    {
    }

    public static void InitWithAppId(string appId)
    {
    }

    public static void EnableExceptionHandler()
    {
        Application.logMessageReceived -= OnLogMessage;
        Application.logMessageReceived += OnLogMessage;
    }

    static void OnLogMessage(string condition, string stackTrace, LogType type)
    {
        if (type != LogType.Exception && type != LogType.Error && type != LogType.Assert)
            return;
        lock (Reports)
            Reports.Add(type + ": " + condition + "\n" + stackTrace);
    }
}
