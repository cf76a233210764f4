using System.IO;
using UnityEngine;

/// <summary>
/// Receives every message sent through the game's Debug class and appends it, with its type, as
/// one line of a text file under Application.persistentDataPath.
/// </summary>
[DisallowMultipleComponent]
public class DebugFile : MonoBehaviour
{
    public enum LogType { Log, LogWarning, LogError }

    private const string FileName = "Debug.txt";

    public void Log(object message, LogType logType)
    {
        Directory.CreateDirectory(Application.persistentDataPath);

        File.AppendAllText(Path.Combine(Application.persistentDataPath, FileName), "[" + logType + "] " + message + "\n");
    }
}
