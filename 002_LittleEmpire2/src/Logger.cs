/*
 * Static wrapper that forwards Log, LogWarning and LogError messages to UnityEngine.Debug.
 */
using System;
using UnityEngine;

/// <summary>
/// Writes through the engine's Debug log; Break and DebugBreak never pause.
/// </summary>
public static class Logger

{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
    /// <summary>
    /// The context object is accepted but not passed on, so the console entry is not linked to it.
    /// </summary>
    public static void Log(object message, UnityEngine.Object context)
    {
        Debug.Log(message);
    }
    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        Debug.LogWarning(message);
    }
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
    public static void LogError(object message, UnityEngine.Object context)
    {
        Debug.LogError(message);
    }
    public static void Break()
    {
    }
    public static void DebugBreak()
    {
    }
}
