/*
 * Adds timed, blocking versions of getting a request stream and a response, built on the Begin/End
 * async pair.
 */
using System;
using System.IO;
using System.Net;

namespace Alsanor.RoadToGlory.Net.Http
{
    public static class WebRequestExtensions
    {
        public static Stream GetRequestStreamWithTimeout(this WebRequest request, int millisecondsTimeout)
        {
            return AsyncToSyncWithTimeout(request, request.BeginGetRequestStream, request.EndGetRequestStream, millisecondsTimeout);
        }

        public static WebResponse GetResponseWithTimeout(this WebRequest request, int millisecondsTimeout)
        {
            return AsyncToSyncWithTimeout(request, request.BeginGetResponse, request.EndGetResponse, millisecondsTimeout);
        }

        private static T AsyncToSyncWithTimeout<T>(WebRequest request, Func<AsyncCallback, object, IAsyncResult> begin, Func<IAsyncResult, T> end, int millisecondsTimeout)
        {
            var iar = begin(null, null);
            // WaitOne blocks up to millisecondsTimeout, and -1 waits forever. On expiry the
            // request is aborted and a WebException with status Timeout, wrapping a
            // TimeoutException, is thrown without calling End.
            if (!iar.AsyncWaitHandle.WaitOne(millisecondsTimeout))
            {
                request.Abort();
                var exception = new TimeoutException();
                throw new WebException(exception.Message, exception, WebExceptionStatus.Timeout, null);
            }
            // End returns the result or rethrows the operation's own error, such as a WebException
            // for an error status.
            return end(iar);
        }
    }
}
