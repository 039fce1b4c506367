using UnityEngine;
using Alsanor.Services.ErrorAnalytics;
using Alsanor.Services.ErrorAnalytics.ParsingUtility;

namespace Alsanor.RoadToGlory.Util
{
    public class ExceptionObserver
    {
        public ExceptionObserver()
        {
            Application.logMessageReceived += OnLogMessageReceived;
        }

        private void OnLogMessageReceived(string condition, string stackTrace, LogType type)
        {
            if (type != LogType.Exception)
            {
                return;
            }
            var elements = ParsingUtility.ParseStackTraceElements(stackTrace, ParsingUtility.ParseType.UnhandledExceptionStackTrace);
            var errorType = condition.Split(':')[0];
            ErrorAnalytics.StoreAndForwardError(errorType, condition, stackTrace, elements, ErrorAnalytics.LogSeverity.Fatal, null);
        }
    }
}
