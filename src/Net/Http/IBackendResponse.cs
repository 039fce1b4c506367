/*
 * Backend reply holding the raw body, the HTTP status, a LitJson JsonData form, and signature and
 * timestamp strings.
 */
using LitJson;
using System.Net;
using UnityEngine;

namespace Alsanor.RoadToGlory.Net.Http {
    public interface IBackendResponse
    {
        string Body { get; set; }
        HttpStatusCode StatusCode { get; set; }
        JsonData AsJson { get; }
        string Signature { get; set; }
        string Timestamp { get; set; }
    }
}
