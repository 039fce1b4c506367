/*
 * Turns an IBackendRequest into a ready-to-send HttpWebRequest and reads response bodies back as
 * strings. BuildHttpRequest joins Host and Path into the URL and applies the proxy if one was set
 * up when the converter was constructed. It then sets method, timeout and headers, and writes any
 * body as JSON under its own connection timeout. The two read methods drain the response stream,
 * one through a GZip decompressor, and dispose it when done.
 */
using System.IO;
using System.Net;
using UnityEngine;
using Alsanor.RoadToGlory.Util;
using Unity.IO.Compression;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class HttpRequestConverter
    {
        private bool _useProxy;
        private WebProxy _proxy;

        /// <summary>
        /// The proxy setting is read only once, here, so a later PlayerPrefs change affects only
        /// converters created afterwards.
        /// </summary>
        public HttpRequestConverter()
        {
            SetupCharlesProxy();
        }

        private void SetupCharlesProxy()
        {
            if (PlayerPrefs.HasKey("USE_CHARLES_BACKEND"))
            {
                _proxy = CharlesProxyUtil.CreateProxy();
                _useProxy = true;
            }
        }

        /// <summary>
        /// Headers and content type are set before the body is written because the request stream,
        /// once opened, freezes those properties. Any exception here, including a timeout while
        /// writing the body, goes to the caller.
        /// </summary>
        public HttpWebRequest BuildHttpRequest(IBackendRequest request)
        {
            var requestUrl = BuildRequestUrl(request);
            var httpRequest = WebRequest.Create(requestUrl) as HttpWebRequest;
            httpRequest = AddProxy(httpRequest);
            httpRequest.Method = request.Method;
            httpRequest.Timeout = request.RequestTimeout;
            
            httpRequest = AddHeaders(request, httpRequest);
            httpRequest = AddRequestBody(request, httpRequest);
            
            return httpRequest;
        }
        
        public string ReadResponseBody(HttpWebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        public string ReadGzipResponseBody(HttpWebResponse response)
        {
           using (var stream = response.GetResponseStream())
           {
               using (var unzippedStream = new GZipStream(stream, CompressionMode.Decompress))
               using (var reader = new StreamReader(unzippedStream))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Plain concatenation with no separator: Host "h/" and Path "api" give "h/api", so the
        /// slash must come from one side.
        /// </summary>
        public string BuildRequestUrl(IBackendRequest request)
        {
            return string.Format("{0}{1}", request.Host, request.Path);
        }

        private HttpWebRequest AddProxy(HttpWebRequest httpRequest)
        {
            if (_useProxy)
            {
                httpRequest.Proxy = _proxy;
            }

            return httpRequest;
        }

        private static HttpWebRequest AddHeaders(IBackendRequest request, HttpWebRequest httpRequest)
        {
            foreach (var header in request.Headers)
            {
                // WebHeaderCollection.Add(string) parses the "name:value" form, splitting at the
                // first colon.
                httpRequest.Headers.Add(string.Format("{0}:{1}", header.Key, header.Value));
            }
            return httpRequest;
        }

        private HttpWebRequest AddRequestBody(IBackendRequest request, HttpWebRequest httpRequest)
        {
            // A null or empty body leaves the request with no content type and no request stream
            // opened.
            if (!string.IsNullOrEmpty(request.Body))
            {
                httpRequest.ContentType = "application/json";
                using (var streamWriter = new StreamWriter(httpRequest.GetRequestStreamWithTimeout(request.EstablishingConnectionTimeout)))
                {
                    streamWriter.Write(request.Body);
                }
            }
            return httpRequest;
        }
    }
}
