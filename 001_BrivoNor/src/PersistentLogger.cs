/*
 * Appends every Unity log message, with time, type and stack trace, to a per-session text file
 * under persistentDataPath/Logs named by the launch timestamp.
 */
using System;
using System.IO;
using UnityEngine;

public class PersistentLogger : MonoBehaviour
{
    private string _logFilePath;

    void Awake()
    {
        string logDirectory = Path.Combine(Application.persistentDataPath, "Logs");
        Directory.CreateDirectory(logDirectory);

        _logFilePath = Path.Combine(logDirectory, $"log_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.txt");

        Application.logMessageReceived += HandleLog;
    }

    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        string logEntry = $"{DateTime.Now:HH:mm:ss} [{type}] {logString}\n{stackTrace}";
        // Each message reopens the file to append, so entries reach disk immediately.
        File.AppendAllText(_logFilePath, logEntry + "\n");
    }

    void OnDestroy()
    {
        // Unsubscribe when this object is destroyed to avoid errors
        Application.logMessageReceived -= HandleLog;
    }

}
