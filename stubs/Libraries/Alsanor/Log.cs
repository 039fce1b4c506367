// Replacement for the maker's Alsanor.Foundation.Tools logging: messages at or above MinSeverity go to OnLog.
using System;

namespace Alsanor.Foundation.Tools
{
    public enum SeverityId
    {
        Debug,
        Info,
        Warning,
        Error
    }

    public static class Log
    {
        public static SeverityId MinSeverity = SeverityId.Debug;

        public static event Action<string, SeverityId> OnLog;

        public static void Write(SeverityId severity, string message)
        {
            if (severity < MinSeverity)
            {
                return;
            }
            var onLog = OnLog;
            if (onLog != null)
            {
                onLog(message, severity);
            }
        }
    }
}
