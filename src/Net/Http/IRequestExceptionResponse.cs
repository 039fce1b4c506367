/*
 * Status code and body carried by a failed backend request.
 */
using System.Net;

namespace Alsanor.RoadToGlory.Net.Http {
    public interface IRequestExceptionResponse {
        HttpStatusCode StatusCode { get; set; }

        string Body { get; set; }
    }
}
