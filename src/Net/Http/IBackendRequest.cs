/*
 * Settable description of one backend HTTP call: host, path, method, body, headers and two
 * timeouts, plus a retry count, success and error callbacks, a timestamp, and flags for signature
 * checking and error handling.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Net.Http {
    public interface IBackendRequest {
        string Host { get; set; }
        string Path { get; set; }
        string Method { get; set; }
        string Body { get; set; }
        int RequestTimeout { get; set; }
        int EstablishingConnectionTimeout { get; set; }
        Dictionary<string, string> Headers { get; set; }

        int RetriesDone { get; set; }

        Action<IBackendResponse> OnSuccess { get; set; }

        Action<BackendException> OnError { get; set; }

        double Timestamp { get; set; }

        bool ResponseRequiresSignature { get; set; }

        bool HandleOwnErrors { get; set; }

        bool IsHandled { get; set; }
    }
}
