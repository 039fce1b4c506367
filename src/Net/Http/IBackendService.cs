/*
 * Sends backend requests with optional success and error handlers, can repeat or flush them, and
 * signals when all active requests complete.
 */
using System;

namespace Alsanor.RoadToGlory.Net.Http {
    public interface IBackendService
    {
        Action OnCompletedAllActiveRequests { get; set; }
        void SendRequest(IBackendRequest request, Action<IBackendResponse> successHandler = null, Action<BackendException> errorHandler = null);
        void RepeatRequest(IBackendRequest request);
        void FlushRequests();
    }
}
