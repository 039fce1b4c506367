/*
 * Reports a failed backend request to the error analytics service. It gathers request details and
 * whichever response is available into a metadata map, and builds an error-type string from the
 * failure type, the exception message and a status code. It also chooses a stack trace and maps
 * the injected log type to an analytics severity. An exception with no attached request is dropped
 * without logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.Services.ErrorAnalytics;
using Alsanor.Services.ErrorAnalytics.ParsingUtility;
using Alsanor.RoadToGlory.Net.Http;

namespace Alsanor.RoadToGlory.Commands
{
	public class LogBackendException : strange.extensions.command.impl.Command
	{
		[Inject]
		public BackendException BackendException { get; set; }

		[Inject]
        public BackendExceptionLogType BackendExceptionLogType { get; set; }

		public override void Execute()
		{
			if(BackendException.BackendRequest == null)
			{
                return;
            }

			var backendRequest = BackendException.BackendRequest;

			var metadata = new Dictionary<string, object>()
			{
				{ "host", backendRequest.Host },
				{ "path", backendRequest.Path },
				{ "request_body", backendRequest.Body },
				{ "request_headers", backendRequest.Headers.ToReadableString() }
			};

            var exceptionResponse = BackendException.GetExceptionResponse();
            var requestResponse = BackendException.BackendResponse;

			// A response carried by the exception takes precedence; its status and body go under
			// exception_ keys, and the request's own status and body are skipped. The key sets
			// never overlap, so Add cannot hit a duplicate.
			if(exceptionResponse != null)
			{
				metadata.Add("exception_status_code", exceptionResponse.StatusCode);
				metadata.Add("exception_response_body", exceptionResponse.Body);
			}
			else if (requestResponse != null)
			{
				metadata.Add("status_code", requestResponse.StatusCode);
				metadata.Add("response_body", requestResponse.Body);
			}

			// Timestamp and signature are added whenever the request's response exists, regardless
			// of which status and body were recorded above.
			if(requestResponse != null)
			{
				metadata.Add("response_timestamp", requestResponse.Timestamp);
				metadata.Add("response_signature", requestResponse.Signature);
			}

			string message = string.Format("BackendRequest failed: {0}", BackendException.FailureType);
            message += string.Format(" - {0}", BackendException.Message);

            // The status code is appended only if its digits are not already in the message. For
            // example, a message already containing 503 stays as it is, while one without it gets
            // " - (503)" added.
            if (exceptionResponse != null)
            {
                int statusCode = (int)exceptionResponse.StatusCode;
                if (!(message.Contains(statusCode.ToString())))
                {
                    message += string.Format(" - ({0})", statusCode);
                }
            }
            // When there is an inner exception, it is logged in place of the wrapper so its own
            // trace is the one reported.
            Exception exception = BackendException.InnerException ?? BackendException;
			Log(errorType: message, message: BackendException.FailureType.ToString(), exception: exception, metadata: metadata);
		}

        private void Log(string errorType, String message, Exception exception, Dictionary<string, object> metadata)
        {
            string stackTrace = null;
            List<StackTraceElement> stackTraceElements;

            // An exception that was never thrown has no stack trace, so the current call stack is
            // captured instead and parsed with the matching format.
            if (String.IsNullOrEmpty(exception.StackTrace))
            {
                stackTrace = Environment.StackTrace;
                stackTraceElements = ParsingUtility.ParseStackTraceElements(stackTrace, ParsingUtility.ParseType.EnvironmentStackTrace);
            }
            else
            {
                stackTrace = exception.StackTrace;
                stackTraceElements =
                    ParsingUtility.ParseStackTraceElements(stackTrace, ParsingUtility.ParseType.UnhandledExceptionStackTrace);
            }

            ErrorAnalytics.StoreAndForwardError(errorType: errorType,
                 error: message,
                 stacktrace: stackTrace,
                 stackTraceElements: stackTraceElements,
                 severity: GetLogSeverity(),
                 metadata: metadata);
        }

        private ErrorAnalytics.LogSeverity GetLogSeverity()
        {
            switch (BackendExceptionLogType)
            {
            case BackendExceptionLogType.Fatal:
                return ErrorAnalytics.LogSeverity.Fatal;

            case BackendExceptionLogType.Error:
                return ErrorAnalytics.LogSeverity.Error;

            case BackendExceptionLogType.Warning:
                return ErrorAnalytics.LogSeverity.Warning;

            // Any log type not listed falls back to Fatal.
            default:
                return ErrorAnalytics.LogSeverity.Fatal;
            }
        }
    }
}
