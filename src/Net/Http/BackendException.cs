using System;
using System.IO;
using System.Net;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class BackendException : Exception
    {
        IRequestExceptionResponse _exceptionResponse;
        bool _exceptionResponseRead;

        public BackendException(IBackendRequest request, IBackendResponse response, Exception innerException, FailureType failureType)
            : base(BuildMessage(request, innerException, failureType), innerException)
        {
            BackendRequest = request;
            BackendResponse = response;
            FailureType = failureType;
        }

        public IBackendRequest BackendRequest { get; private set; }
        public IBackendResponse BackendResponse { get; private set; }
        public FailureType FailureType { get; private set; }

        // The server's answer carried by a failed web request (an HTTP error status), or null when none came.
        public IRequestExceptionResponse GetExceptionResponse()
        {
            if (_exceptionResponseRead)
            {
                return _exceptionResponse;
            }
            _exceptionResponseRead = true;
            var webException = InnerException as WebException;
            var httpResponse = webException == null ? null : webException.Response as HttpWebResponse;
            if (httpResponse == null)
            {
                return null;
            }
            string body = null;
            try
            {
                using (var reader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    body = reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
            _exceptionResponse = new RequestExceptionResponse { StatusCode = httpResponse.StatusCode, Body = body };
            return _exceptionResponse;
        }

        static string BuildMessage(IBackendRequest request, Exception innerException, FailureType failureType)
        {
            var target = request == null ? string.Empty : string.Format("{0} {1}: ", request.Method, request.Path);
            return target + (innerException != null ? innerException.Message : failureType.ToString());
        }
    }
}
