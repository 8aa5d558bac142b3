using System;
using System.IO;

namespace Cyrerio.Common
{
    /// <summary>
    /// Appends timestamped lines to a log file named after today's date in AppSettings.LogDirectory.
    /// </summary>
    public class LogManager
    {
        private readonly object _lock = new object();

        public void Trace(string message)
        {
            Write($"[TRACE] {message}");
        }

        /// <summary>
        /// The exception follows the message with its type, message and stack trace.
        /// </summary>
        public void Fatal(string message, Exception exception)
        {
            Write($"[FATAL] {message}{Environment.NewLine}{exception}");
        }

        /// <summary>
        /// An empty line, which parts one run of the program from the next.
        /// </summary>
        public void WriteLine()
        {
            Append(Environment.NewLine);
        }

        private void Write(string text)
        {
            Append($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {text}{Environment.NewLine}");
        }

        /// <summary>
        /// The folder is created here too, because App may log before BootStrapper has made it.
        /// </summary>
        private void Append(string text)
        {
            lock (_lock)
            {
                var directory = Singleton<AppSettings>.Instance.LogDirectory;
                Directory.CreateDirectory(directory);

                File.AppendAllText(Path.Combine(directory, $"{DateTime.Now:yyyyMMdd}.log"), text);
            }
        }
    }
}
