/*
 * Writes each message as one line stamped with local time, appended to log.txt in the
 * SecureSettings folder, which it creates first; the lock keeps lines from concurrent callers
 * whole.
 */
using System;
using System.IO;

using Telsavex.Core.Security;

namespace Telsavex.Core.Utils
{
    /// <summary>
    /// Appends time-stamped lines to log.txt in the settings folder.
    /// </summary>
    public class LogManager
    {
        public static LogManager Instance { get; } = new LogManager();

        private readonly object _lock = new object();

        public void Log(string message)
        {
            lock (_lock)
            {
                Directory.CreateDirectory(SecureSettings.Folder);
                File.AppendAllText(Path.Combine(SecureSettings.Folder, "log.txt"),
                    $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {message}{Environment.NewLine}");
            }
        }
    }
}
