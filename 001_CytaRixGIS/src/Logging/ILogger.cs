/*
 * Declares the severity levels, from Info up to Critical, and the logging contract that FileLogger
 * implements. FileLogger's WriteLine and LogUnhandledException are not part of it.
 */
using System;

namespace CytaRix.Logging
{
    public enum LogSeverity
    {
        Info,
        Warning,
        Error,
        Critical
    }

    public interface ILogger
    {
        void LogMessage(LogSeverity severity, string message);

        void LogException(LogSeverity severity, string message, Exception exception);

        void LogException(string message, Exception exception);

        void LogException(LogSeverity severity, Exception exception);

        void Error(string message);
    }
}
