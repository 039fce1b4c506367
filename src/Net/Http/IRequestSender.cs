/*
 * Sends requests under an adjustable count of concurrent operations and reports each success or
 * error together with the request it belongs to.
 */
using System;

namespace Alsanor.RoadToGlory.Net.Http {
    public interface IRequestSender
    {
        Action<IBackendRequest, IBackendResponse> OnRequestSuccess { get; set; }
        Action<IBackendRequest, BackendException> OnRequestError { get; set; }

        void ChangeConcurrentOperationsCount(int count);
        bool CanSendRequest();
        void SendRequest(IBackendRequest request);
        void FlushQueue();
    }
}
