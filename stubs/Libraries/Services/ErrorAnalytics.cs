// Stand-in for the maker's error reporting service (Alsanor.Services.ErrorAnalytics): writes each report to the console and keeps it.
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.Services.ErrorAnalytics.ParsingUtility;

namespace Alsanor.Services.ErrorAnalytics
{
    public class ErrorReport
    {
        public string ErrorType;
        public string Error;
        public string Stacktrace;
        public List<StackTraceElement> StackTraceElements;
        public ErrorAnalytics.LogSeverity Severity;
        public Dictionary<string, object> Metadata;
    }

    public static class ErrorAnalytics
    {
        public enum LogSeverity
        {
            Fatal,
            Error,
            Warning
        }

        public static readonly List<ErrorReport> Reports = new List<ErrorReport>();
        public static readonly Dictionary<string, object> SerializedObjects = new Dictionary<string, object>();

        public static string AppId { get; private set; }
        public static int MaxStoredErrors { get; private set; }
        public static string DeviceId { get; private set; }
        public static string UserId { get; private set; }
        public static int Starts { get; private set; }

        public static void Init(string appId, int maxStoredErrors, bool reportUnhandledExceptions)
        {
            AppId = appId;
            MaxStoredErrors = maxStoredErrors;
            if (reportUnhandledExceptions)
            {
                AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
                {
                    var exception = args.ExceptionObject as Exception;
                    StoreAndForwardError(exception == null ? "UnhandledException" : exception.GetType().Name,
                        Convert.ToString(args.ExceptionObject), exception == null ? null : exception.StackTrace,
                        null, LogSeverity.Fatal, null);
                };
            }
        }

        public static void NotifyStart()
        {
            Starts++;
            Console.WriteLine("[ErrorAnalytics] start " + Starts);
        }

        public static void RegisterObjectToSerialize(string key, object value)
        {
            SerializedObjects[key] = value;
        }

        public static void UpdateSbsInfo(string deviceId, string userId)
        {
            DeviceId = deviceId;
            UserId = userId;
        }

        public static void StoreAndForwardError(string errorType, string error, string stacktrace,
            List<StackTraceElement> stackTraceElements, LogSeverity severity, Dictionary<string, object> metadata)
        {
            lock (Reports)
            {
                Reports.Add(new ErrorReport
                {
                    ErrorType = errorType,
                    Error = error,
                    Stacktrace = stacktrace,
                    StackTraceElements = stackTraceElements,
                    Severity = severity,
                    Metadata = metadata
                });
                if (MaxStoredErrors > 0 && Reports.Count > MaxStoredErrors)
                {
                    Reports.RemoveAt(0);
                }
            }
            var details = metadata == null ? string.Empty : " " + string.Join(", ", metadata.Select(pair => pair.Key + "=" + pair.Value));
            Console.WriteLine("[ErrorAnalytics] " + severity + ": " + errorType + " - " + error + details);
        }
    }

    public static class Log
    {
        public static void Error(string message, string details = null)
        {
            ErrorAnalytics.StoreAndForwardError(message, details ?? message, Environment.StackTrace, null, ErrorAnalytics.LogSeverity.Error, null);
        }
    }
}

namespace Alsanor.Services.ErrorAnalytics.ParsingUtility
{
    public class StackTraceElement
    {
        public string Method;
        public string File;
        public int Line;
    }

    public static class ParsingUtility
    {
        public enum ParseType
        {
            EnvironmentStackTrace,
            UnhandledExceptionStackTrace
        }

        public static List<StackTraceElement> ParseStackTraceElements(string stackTrace, ParseType type)
        {
            var lines = (stackTrace ?? string.Empty).Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("at "));
            if (type == ParseType.EnvironmentStackTrace)
            {
                lines = lines.Where(line => !line.StartsWith("at System.Environment"));
            }
            return lines.Select(ParseLine).ToList();
        }

        static StackTraceElement ParseLine(string line)
        {
            var element = new StackTraceElement { Method = line.Substring(3) };
            var at = element.Method.LastIndexOf(" in ", StringComparison.Ordinal);
            if (at >= 0)
            {
                var location = element.Method.Substring(at + 4);
                element.Method = element.Method.Substring(0, at);
                var colon = location.LastIndexOf(":line ", StringComparison.Ordinal);
                element.File = colon >= 0 ? location.Substring(0, colon) : location;
                element.Line = colon >= 0 ? int.Parse(location.Substring(colon + 6)) : 0;
            }
            return element;
        }
    }
}
