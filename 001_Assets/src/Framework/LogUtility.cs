/*
 * Static helper that forwards info and warning messages to Debugger.
 */
using UnityEngine;

public static class LogUtility
{
    public static void LogWarning(string msg)
    {
        Debugger.LogWarning(msg);
    }

    public static void Log(string msg)
    {
        Debugger.Log(msg);
    }
}
