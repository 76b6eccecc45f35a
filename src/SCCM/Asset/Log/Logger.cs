/*
 * Appends one line per call to SELBELIA.log in ApplicationDataManager.DataFolder: local time to
 * the millisecond, the level in brackets, then the text. One lock serialises all writes, and the
 * folder is created inside the lock on every write, so the first call needs no setup.
 */
using System;
using System.IO;

namespace IXVEVO.SCCM.Asset.Log
{
    /// <summary>
    /// Appends timestamped lines with their level to a log file beside the settings file.
    /// </summary>
    public static class Logger
    {
        private static readonly string LogPath = Path.Combine(ApplicationDataManager.DataFolder, "SELBELIA.log");
        private static readonly object sync = new object();

        public static void I(string format, params object[] args)
        {
            Write("INFO", string.Format(format, args));
        }

        public static void W(string format, params object[] args)
        {
            Write("WARN", string.Format(format, args));
        }

        public static void E(string message, Exception exception)
        {
            // Concatenation uses the exception's ToString, so its type, message and stack trace
            // follow the text with no separator.
            Write("ERROR", message + exception);
        }

        private static void Write(string level, string text)
        {
            lock (sync) {
                Directory.CreateDirectory(ApplicationDataManager.DataFolder);
                File.AppendAllText(LogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + text + Environment.NewLine);
            }
        }
    }
}
