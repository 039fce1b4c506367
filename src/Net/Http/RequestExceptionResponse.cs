using System.Net;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class RequestExceptionResponse : IRequestExceptionResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public string Body { get; set; }
    }
}
