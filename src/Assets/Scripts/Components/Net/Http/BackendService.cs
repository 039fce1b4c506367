using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Assets.Sources.Model;
using UnityEngine;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Net.Http
{
    // Sends the game's requests through the RequestQueue and the RequestSender: signs them, retries lost connections,
    // checks the answers and hands them to their handlers; unanswered requests go to the no-internet popup.
    public class BackendService : IBackendService
    {
        public const int MaxRetries = 2;
        public const string UserIdHeader = "X-User-Id";
        public const string DeviceIdHeader = "X-Device-Id";
        public const string TimestampHeader = "X-Timestamp";
        public const string SignatureHeader = "X-Signature";
        public const string ClientVersionHeader = "X-Client-Version";

        [Inject]
        public IRequestQueueFactory RequestQueueFactory { get; set; }

        [Inject]
        public IRequestSenderFactory RequestSenderFactory { get; set; }

        [Inject]
        public IBackendHost BackendHost { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        [Inject]
        public NoInternetSignal NoInternetSignal { get; set; }

        [Inject]
        public FatalErrorSignal FatalErrorSignal { get; set; }

        [Inject]
        public LogBackendExceptionSignal LogBackendExceptionSignal { get; set; }

        [Inject]
        public ConnectionForbiddenSignal ConnectionForbiddenSignal { get; set; }

        [Inject]
        public ForceUpdateSignal ForceUpdateSignal { get; set; }

        readonly List<IBackendRequest> _activeRequests = new List<IBackendRequest>();
        readonly SignatureBuilder _signatureBuilder = new SignatureBuilder();
        IRequestQueue _queue;
        IRequestSender _sender;
        // The request of the open no-internet popup: the others wait in the queue until its Retry sends them with it.
        IBackendRequest _awaitingRetry;

        public Action OnCompletedAllActiveRequests { get; set; }

        [PostConstruct]
        public void PostConstruct()
        {
            _queue = RequestQueueFactory.CreateRequestQueue();
            _queue.FlushQueue();
            _sender = RequestSenderFactory.CreateRequestSender();
            _sender.OnRequestSuccess = HandleSuccess;
            _sender.OnRequestError = HandleError;
        }

        public void SendRequest(IBackendRequest request, Action<IBackendResponse> successHandler = null, Action<BackendException> errorHandler = null)
        {
            if (successHandler != null)
            {
                request.OnSuccess = successHandler;
            }
            if (errorHandler != null)
            {
                request.OnError = errorHandler;
            }
            request.RetriesDone = 0;
            Enqueue(request);
        }

        public void RepeatRequest(IBackendRequest request)
        {
            if (request == null)
            {
                return;
            }
            _activeRequests.Remove(request);
            _awaitingRetry = null;
            request.RetriesDone = 0;
            Enqueue(request);
        }

        public void FlushRequests()
        {
            _queue.FlushQueue();
            _sender.FlushQueue();
            _activeRequests.Clear();
        }

        void Enqueue(IBackendRequest request)
        {
            request.IsHandled = false;
            _queue.Enqueue(request);
            SendQueuedRequests();
        }

        void SendQueuedRequests()
        {
            while (_awaitingRetry == null && _queue.HasData() && _sender.CanSendRequest())
            {
                var request = _queue.Dequeue();
                Sign(request);
                _activeRequests.Add(request);
                _sender.SendRequest(request);
            }
        }

        void Sign(IBackendRequest request)
        {
            if (string.IsNullOrEmpty(request.Host))
            {
                request.Host = BackendHost.Url;
            }
            var userId = UserController.userID ?? string.Empty;
            var timestamp = TimeUtil.ConvertDateTimeToUnixTime(TimeUtil.CurrentTime);
            var timestampText = timestamp.ToString(CultureInfo.InvariantCulture);
            request.Timestamp = timestamp;
            request.Headers[UserIdHeader] = userId;
            request.Headers[DeviceIdHeader] = UserController.deviceID ?? string.Empty;
            request.Headers[TimestampHeader] = timestampText;
            request.Headers[ClientVersionHeader] = UserController.clientVersion;
            request.Headers[SignatureHeader] = _signatureBuilder.BuildSignature(timestampText, userId, request.Body ?? string.Empty);
        }

        void HandleSuccess(IBackendRequest request, IBackendResponse response)
        {
            var failure = CheckResponse(request, response);
            if (failure != null)
            {
                HandleError(request, failure);
                return;
            }
            double serverTime;
            if (double.TryParse(response.Timestamp, NumberStyles.Float, CultureInfo.InvariantCulture, out serverTime))
            {
                TimeUtil.SetCurrentServerTime(serverTime);
            }
            Finish(request);
            try
            {
                if (request.OnSuccess != null)
                {
                    request.OnSuccess(response);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                LogBackendExceptionSignal.Dispatch(new BackendException(request, response, e, FailureType.SuccessHandlingFailed), BackendExceptionLogType.Error);
            }
            CompleteRound();
        }

        BackendException CheckResponse(IBackendRequest request, IBackendResponse response)
        {
            var statusCode = (int)response.StatusCode;
            if (statusCode < 200 || statusCode >= 300)
            {
                return new BackendException(request, response, null, FailureType.SuccessButUnhandledStatusCode);
            }
            if (string.IsNullOrEmpty(response.Body))
            {
                return new BackendException(request, response, null, FailureType.EmptyResponse);
            }
            if (request.ResponseRequiresSignature && !IsSignatureValid(request, response))
            {
                return new BackendException(request, response, null, FailureType.UnvalidSignature);
            }
            try
            {
                if (response.AsJson == null)
                {
                    return new BackendException(request, response, null, FailureType.JsonParsingFailed);
                }
            }
            catch (Exception e)
            {
                return new BackendException(request, response, e, FailureType.JsonParsingFailed);
            }
            return null;
        }

        bool IsSignatureValid(IBackendRequest request, IBackendResponse response)
        {
            if (string.IsNullOrEmpty(response.Timestamp) || string.IsNullOrEmpty(response.Signature))
            {
                return false;
            }
            string userId;
            request.Headers.TryGetValue(UserIdHeader, out userId);
            var expected = _signatureBuilder.BuildSignature(response.Timestamp, userId ?? string.Empty, response.Body);
            return string.Equals(expected, response.Signature);
        }

        void HandleError(IBackendRequest request, BackendException error)
        {
            var exceptionResponse = error.GetExceptionResponse();
            if (exceptionResponse == null && IsConnectionFailure(error.FailureType))
            {
                if (request.RetriesDone < MaxRetries || _awaitingRetry != null)
                {
                    request.RetriesDone = _awaitingRetry != null ? 0 : request.RetriesDone + 1;
                    _activeRequests.Remove(request);
                    Enqueue(request);
                    return;
                }
                if (!request.HandleOwnErrors)
                {
                    // Stays active until the player retries it from the popup (RepeatRequest).
                    request.IsHandled = true;
                    _awaitingRetry = request;
                    NoInternetSignal.Dispatch(new FailedBackendRequest(request, request.OnSuccess, request.OnError, error));
                    return;
                }
            }
            Finish(request);
            if (exceptionResponse != null && exceptionResponse.StatusCode == HttpStatusCode.UpgradeRequired)
            {
                // The server no longer serves this client version: the store's update is the only way on.
                ForceUpdateSignal.Dispatch();
                return;
            }
            if (exceptionResponse != null && exceptionResponse.StatusCode == HttpStatusCode.Forbidden)
            {
                error = new BackendException(request, error.BackendResponse, error.InnerException, FailureType.Forbidden);
                ConnectionForbiddenSignal.Dispatch(error);
            }
            // A server failure or a broken answer is fatal, unless the request handles its own errors; a refusal goes to the request.
            var fatal = !request.HandleOwnErrors && (request.OnError == null || IsFatal(error, exceptionResponse));
            if (request.OnError != null)
            {
                if (!fatal)
                {
                    LogBackendExceptionSignal.Dispatch(error, BackendExceptionLogType.Warning);
                }
                request.OnError(error);
            }
            if (fatal)
            {
                FatalErrorSignal.Dispatch(error, BackendExceptionLogType.Fatal);
            }
            CompleteRound();
        }

        static bool IsFatal(BackendException error, IRequestExceptionResponse exceptionResponse)
        {
            if (exceptionResponse != null)
            {
                return exceptionResponse.StatusCode >= HttpStatusCode.InternalServerError;
            }
            return error.FailureType == FailureType.UnvalidSignature || error.FailureType == FailureType.EmptyResponse
                || error.FailureType == FailureType.JsonParsingFailed || error.FailureType == FailureType.SuccessButUnhandledStatusCode;
        }

        static bool IsConnectionFailure(FailureType failureType)
        {
            return failureType == FailureType.Unknown || failureType == FailureType.ResponseTimeout || failureType == FailureType.RequestTimeout;
        }

        void Finish(IBackendRequest request)
        {
            request.IsHandled = true;
            _activeRequests.Remove(request);
        }

        void CompleteRound()
        {
            SendQueuedRequests();
            if (_activeRequests.Count == 0 && !_queue.HasData() && OnCompletedAllActiveRequests != null)
            {
                OnCompletedAllActiveRequests();
            }
        }
    }
}
