/*
 * Bundles a backend request that failed with the success and error callbacks supplied for it and
 * the resulting exception, so all four travel together as one value.
 */
using System;
using Alsanor.RoadToGlory.Net.Http;

namespace Assets.Sources.Model
{
    public class FailedBackendRequest
    {
        public FailedBackendRequest(IBackendRequest request, Action<IBackendResponse> successHandler, Action<BackendException> errorHandler, BackendException exception)
        {
            Request = request;
            SuccessHandler = successHandler;
            ErrorHandler = errorHandler;
            Exception = exception;
        }

        public IBackendRequest Request { get; private set; }
        public Action<IBackendResponse> SuccessHandler { get; private set; }
        public Action<BackendException> ErrorHandler { get; private set; }
        /// <summary>
        /// Unlike the other three properties, Exception has a public setter and can be replaced
        /// after construction.
        /// </summary>
        public BackendException Exception { get; set; }
    }
}
