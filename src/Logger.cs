using System;
using System.IO;
using System.Windows;

namespace supervisionUI
{
    public enum LogLevel
    {
        INFO,
        ERROR
    }

    /// <summary>
    /// Appends lines to the supervision log whose path MainWindow stores.
    /// </summary>
    public static class Logger
    {
        private static readonly object sync = new object();

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        /// <param name="method">The method that logs.</param>
        public static void Log(string message, LogLevel level, string method)
        {
            var path = (string)Application.Current.Properties["SupervisionLog"];
            lock (sync)
            {
                File.AppendAllText(path, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {method}: {message}{Environment.NewLine}");
            }
        }
    }
}
