/*
 * Wraps Unity's Debug logging behind one static isShow switch. When it is false, all three methods
 * return without logging.
 */
using UnityEngine;


public class DebugScript
{
    private static bool isShow = true;

    public static void Log(string t)
    {
        if (!isShow) return;
        Debug.Log(t);
    }

    public static void LogError(string t)
    {
        if (!isShow) return;
        Debug.LogError(t);
    }

    public static void LogWarning(string t)
    {
        if (!isShow) return;
        Debug.LogWarning(t);
    }
}
