/*
 * Sends backend requests over HTTP with a cap on how many are in flight, reporting each result
 * through OnRequestSuccess or OnRequestError. SendRequest records the request as in flight, runs
 * the blocking HTTP work through a promise, and queues the outcome onto the main thread. There the
 * request is removed from the in-flight list before any callback runs. SendRequest does not check
 * the cap itself; CanSendRequest reports whether a slot is free. All access to the in-flight list
 * goes through _lock.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Promises;
using UnityEngine;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class RequestSender : IRequestSender
    {
        readonly HttpRequestConverter _requestConverter = new HttpRequestConverter();

        /// <summary>
        /// Default cap of two simultaneous requests; ChangeConcurrentOperationsCount replaces it.
        /// </summary>
        int _maxAllowedOperations = 2;
        readonly List<IBackendRequest> _requests = new List<IBackendRequest>();
        readonly object _lock = new object();
        
        public Action<IBackendRequest, IBackendResponse> OnRequestSuccess { get; set; }
        public Action<IBackendRequest, BackendException> OnRequestError { get; set; }

        public void ChangeConcurrentOperationsCount(int count)
        {
            _maxAllowedOperations = count;
        }

        public bool CanSendRequest()
        {
            lock (_lock)
            {
                return _requests.Count < _maxAllowedOperations;
            }
        }
        
        public void SendRequest(IBackendRequest request)
        {
            lock (_lock)
            {
                _requests.Add(request);
            }
            Promises.Promise.WithAction(() => HandleRequest(request))
                .QueueOnMainThread(
                    backendResponse => HandleRequestSuccess(request, backendResponse),
                    error => HandleRequestError(request, error),
                    null);
        }

        /// <summary>
        /// Clears the callbacks of every in-flight request and forgets them. The HTTP calls keep
        /// running and their results still reach the handlers below, where removal then finds
        /// nothing.
        /// </summary>
        public void FlushQueue()
        {
            lock (_lock)
            {
                foreach (var request in _requests)
                {
                    request.OnSuccess = null;
                    request.OnError = null;
                }
                _requests.Clear();
            }
        }

        IBackendResponse HandleRequest(IBackendRequest request)
        {
            HttpWebRequest httpRequest;
            try
            {
                httpRequest = _requestConverter.BuildHttpRequest(request);
            }
            catch (Exception e)
            {
                // Any failure while building, including a timeout while writing the body, is
                // reported as RequestTimeout with no response.
                throw new BackendException(request, null, e, FailureType.RequestTimeout);
            }

            var backendResponse = new BackendResponse();
            HttpWebResponse httpResponse;
            try
            {
                httpResponse = httpRequest.GetResponseWithTimeout(httpRequest.Timeout) as HttpWebResponse;
            }
            catch (TimeoutException e)
            {
                throw new BackendException(request, backendResponse, e, FailureType.ResponseTimeout);
            }
            catch (WebException e)
            {
                // A WebException carrying a 400 response becomes BadRequest; every other
                // WebException, including one with no response, becomes Unknown.
                var response = e.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new BackendException(request, backendResponse, e, FailureType.BadRequest);
                }
                throw new BackendException(request, backendResponse, e, FailureType.Unknown);
            }

            var contentEncoding = httpResponse.Headers.Get("Content-Encoding");
            // The body is treated as gzip when the URL path contains ".gz" or Content-Encoding is
            // exactly "gzip" (case-sensitive). For example, a path ending "items.json.gz" is
            // decompressed whatever the header says.
            var hasGzipRoute = httpRequest.Address.AbsolutePath.Contains(".gz");
            var hasGzipHeader = !string.IsNullOrEmpty(contentEncoding) && contentEncoding.Equals("gzip");
            var isGZipped = hasGzipRoute || hasGzipHeader;
            
            var responseBody = isGZipped ? _requestConverter.ReadGzipResponseBody(httpResponse) : _requestConverter.ReadResponseBody(httpResponse);
            backendResponse.Body = responseBody;
            backendResponse.StatusCode = httpResponse.StatusCode;

            // The header indexer gives null when a header is absent, so these fields may be null.
            backendResponse.Signature = httpResponse.Headers["X-Signature"];
            backendResponse.Timestamp = httpResponse.Headers["X-Timestamp"];

            return backendResponse;
        }

        void HandleRequestSuccess(IBackendRequest request, IBackendResponse backendResponse)
        {
            lock (_lock)
            {
                // Removal comes first so the slot is freed even when the request was already
                // handled and no callback runs.
                _requests.Remove(request);
            }
            if (request.IsHandled)
            {
                Debug.LogWarning("Backend request already handled: " + request.Path);
                return;
            }
            if (OnRequestSuccess != null)
            {
                OnRequestSuccess(request, backendResponse);
            }
        }

        void HandleRequestError(IBackendRequest request, Exception error)
        {
            lock (_lock)
            {
                _requests.Remove(request);
            }
            if (request.IsHandled)
            {
                Debug.LogWarning("Backend request already handled: " + request.Path);
                return;
            }
            // Errors that are not already a BackendException are wrapped as Unknown with no
            // response.
            var backendError = error as BackendException ?? new BackendException(request, null, error, FailureType.Unknown);
            if (OnRequestError != null)
            {
                OnRequestError(request, backendError);
            }
        }
    }
}
