/*
 * Appends log lines to a file per day in a folder, and the constructor creates that folder up
 * front. Every LogException and Error overload goes through LogMessage, which adds local time and
 * severity, and then through WriteLine. WriteLine picks the file from the local date at the moment
 * of writing, so an entry written after midnight lands in the next day's file.
 */
using System;
using System.IO;

namespace CytaRix.Logging
{
    /// <summary>
    /// Writes one line an entry to a file a day, named {prefix}{yyyy-MM-dd}.log, in the given folder.
    /// </summary>
    public class FileLogger : ILogger
    {
        /// <summary>
        /// Serializes appends from threads that share this instance. Other instances or processes
        /// writing the same file are not covered by this lock.
        /// </summary>
        private readonly object lockObject = new object();

        public string Folder { get; private set; }

        public string Prefix { get; private set; }

        public FileLogger(string folder, string prefix = "")
        {
            Folder = folder;
            Prefix = prefix;
            Directory.CreateDirectory(folder);
        }

        public string GetLogFilePath(DateTime date)
        {
            return Path.Combine(Folder, Prefix + date.ToString("yyyy-MM-dd") + ".log");
        }

        public void WriteLine(string line)
        {
            lock (lockObject)
            {
                File.AppendAllText(GetLogFilePath(DateTime.Now), line + Environment.NewLine);
            }
        }

        public void LogMessage(LogSeverity severity, string message)
        {
            WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + severity + ": " + message);
        }

        public void LogException(LogSeverity severity, string message, Exception exception)
        {
            // With a null exception the message is written alone. Otherwise the exception's
            // ToString text follows on a new line.
            LogMessage(severity, message + (exception == null ? "" : Environment.NewLine + exception));
        }

        public void LogException(string message, Exception exception)
        {
            LogException(LogSeverity.Error, message, exception);
        }

        public void LogException(LogSeverity severity, Exception exception)
        {
            // Unlike the other overloads, this one reads exception.Message, so a null exception
            // fails here.
            LogException(severity, exception.Message, exception);
        }

        public void Error(string message)
        {
            LogMessage(LogSeverity.Error, message);
        }

        public void LogUnhandledException(Exception exception)
        {
            LogException(LogSeverity.Critical, "Unhandled exception", exception);
        }
    }
}
