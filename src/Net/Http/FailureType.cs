/*
 * Reasons a backend HTTP request can fail, ranging from timeouts and unhandled status codes to
 * signature and JSON parsing errors.
 */
namespace Alsanor.RoadToGlory.Net.Http
{
    public enum FailureType
    {
        Default,
        Unknown,
        ResponseTimeout,
        BadRequest,
        RequestTimeout,
        EmptyResponse,
        UnvalidSignature,
        SuccessButUnhandledStatusCode,
        SuccessHandlingFailed,
        JsonParsingFailed,
        Forbidden
    }
}
