/*
 * Keeps one lazily made LogManager that appends each engine log message, with its UTC time, to an
 * in-memory text; UploadToServer sends that text as a UTF-8 file through the Server coroutine.
 * Collection starts only when Instance is first read.
 */
using System;
using System.Text;
using UnityEngine;

namespace LogSystem
{
    /// <summary>
    /// Collects the game's log from the moment it is first used and uploads it to the server.
    /// </summary>
    public class LogManager
    {
        private static LogManager _instance;

        private readonly StringBuilder _log = new StringBuilder();

        private LogManager()
        {
            Application.logMessageReceived += LogMessageReceivedHandler;
        }

        public static LogManager Instance => _instance ?? (_instance = new LogManager());

        public void UploadToServer()
        {
            // The file is named by the app identifier and the UTC time to the second.
            var fileName = $"{Application.identifier}_{DateTime.UtcNow:yyyyMMdd_HHmmss}.log";
            var bytes = Encoding.UTF8.GetBytes(_log.ToString());

            Server.Instance.StartCoroutine(Server.Instance.UploadLogCoroutine(fileName, bytes,
                response => Debug.Log("[LogManager] uploaded: " + response)));
        }

        private void LogMessageReceivedHandler(string condition, string stackTrace, UnityEngine.LogType type)
        {
            _log.AppendLine($"{DateTime.UtcNow:HH:mm:ss} [{(LogType)((int)type * 2)}] {condition}");

            // Only exceptions get their stack trace, so other entries stay one line.
            if (type == UnityEngine.LogType.Exception)
                _log.AppendLine(stackTrace);
        }
    }
}
