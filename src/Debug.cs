/*
 * Replaces UnityEngine's Debug with a static class whose Log, LogWarning and LogError calls
 * forward the message and its level to a DebugFile found in the scene.
 */
using UnityEngine;

/// <summary>
/// For logging anything out to the console. This is used instead of the default UnityEngine Debug class.
/// </summary>
public static class Debug
{
    /// <summary>
    /// Looked up once when the class is first used; if no DebugFile exists then, every call does
    /// nothing.
    /// </summary>
    private static DebugFile _debugFile = Object.FindObjectOfType<DebugFile>();

    public static void Log(object message)
    {
        if (_debugFile != null && Application.isPlaying)
        {
             _debugFile.Log(message, DebugFile.LogType.Log);
        }
    }

    /// <summary>
    /// Messages pass only in Play mode, and the context argument is not passed on.
    /// </summary>
    public static void Log(object message, Object context)
    {
        if (_debugFile != null && Application.isPlaying)
        {
            _debugFile.Log(message, DebugFile.LogType.Log);
        }
    }

    public static void LogWarning(object message)
    {
        if (_debugFile != null && Application.isPlaying)
        {
            _debugFile.Log(message, DebugFile.LogType.LogWarning);
        }
    }

    public static void LogWarning(object message, Object context)
    {
        if (_debugFile != null && Application.isPlaying)
        {
            _debugFile.Log(message, DebugFile.LogType.LogWarning);
        }
    }

    public static void LogError(object message)
    {
        if (_debugFile != null && Application.isPlaying)
        {
            _debugFile.Log(message, DebugFile.LogType.LogError);
        }
    }

    public static void LogError(object message, Object context)
    {
        if (_debugFile != null && Application.isPlaying)
        {
            _debugFile.Log(message, DebugFile.LogType.LogError);
        }
    }
}
