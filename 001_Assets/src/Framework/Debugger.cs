using UnityEngine;

/// <summary>
/// The game's log: forwards to Debug, and says which levels are on.
/// </summary>
public static class Debugger
{
    public static bool IsNormalLevel = true;
    public static bool IsWarningLevel = true;

    public static void Log(object message, Object context = null)
    {
        if (IsNormalLevel)
            Debug.Log(message, context);
    }

    public static void LogWarning(object message, Object context = null)
    {
        if (IsWarningLevel)
            Debug.LogWarning(message, context);
    }

    public static void LogError(object message, Object context = null)
    {
        Debug.LogError(message, context);
    }
}
