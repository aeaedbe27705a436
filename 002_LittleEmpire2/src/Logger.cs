using System;
using UnityEngine;

/// <summary>
/// Every method has an empty body, so calls write no output and Break or DebugBreak never pause.
/// </summary>
public static class Logger

{
    public static void Log(object message)
    {

    }
    public static void Log(object message, UnityEngine.Object context)
    {

    }
    public static void LogWarning(object message)
    {

    }
    public static void LogWarning(object message, UnityEngine.Object context)
    {

    }
    public static void LogError(object message)
    {

    }
    public static void LogError(object message, UnityEngine.Object context)
    {

    }
    public static void Break()
    {
    }
    public static void DebugBreak()
    {
    }
}
