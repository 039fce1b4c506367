using System;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class BackendRequest : IBackendRequest
    {
        public const int DefaultRequestTimeout = 15000;
        public const int DefaultConnectionTimeout = 10000;

        public BackendRequest()
        {
            Headers = new Dictionary<string, string>();
            RequestTimeout = DefaultRequestTimeout;
            EstablishingConnectionTimeout = DefaultConnectionTimeout;
        }

        public BackendRequest(string host, string method, string path, string body = null) : this()
        {
            Host = host;
            Method = method;
            Path = path;
            Body = body;
        }

        public string Host { get; set; }
        public string Path { get; set; }
        public string Method { get; set; }
        public string Body { get; set; }
        public int RequestTimeout { get; set; }
        public int EstablishingConnectionTimeout { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public int RetriesDone { get; set; }
        public Action<IBackendResponse> OnSuccess { get; set; }
        public Action<BackendException> OnError { get; set; }
        public double Timestamp { get; set; }
        public bool ResponseRequiresSignature { get; set; }
        public bool HandleOwnErrors { get; set; }
        public bool IsHandled { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1}{2}", Method, Host, Path);
        }
    }
}
