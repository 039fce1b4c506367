/*
 * Fires the startup request signal and keeps the command alive until the backend service reports
 * that all active requests are done, then tracks how long that took. A fatal backend error fails
 * the command, and entering the background releases it early. Whichever of the three events comes
 * first calls Stop, which unsubscribes all three handlers so a later event cannot end the command
 * a second time.
 */
using System.Diagnostics;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.User;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands {
	public class SendStartupBackendRequests : Command
	{
		[Inject]
		public SendStartupBackendRequestsSignal SendStartupBackendRequestsSignal { get; set; }

		[Inject]
		public IBackendService BackendService { get; set; }

		[Inject]
		public ITrackingService TrackingService { get; set; }

		[Inject]
		public FatalErrorSignal FatalErrorSignal { get; set; }

		[Inject]
		public EnterBackgroundSignal EnterBackgroundSignal { get; set; }

		private readonly Stopwatch _stopwatch = new Stopwatch();

		public override void Execute()
		{
			Retain();
			_stopwatch.Start();

			BackendService.OnCompletedAllActiveRequests += OnCompletedAllActiveRequestsHandler;

			SendStartupBackendRequestsSignal.Dispatch();
			// Handle fatal errors
			FatalErrorSignal.AddListener(OnFatalError);
			EnterBackgroundSignal.AddListener(OnEnterBackground);
		}

		private void OnFatalError(BackendException eception, BackendExceptionLogType logType)
		{
			Stop();
			Fail();
		}

		private void OnEnterBackground()
		{
			Stop();
			Release();
		}

		private void OnCompletedAllActiveRequestsHandler()
		{
			TrackingService.TrackEvent("finished_init_requests", _stopwatch.Elapsed.TotalSeconds);
			Stop();
			Release();
		}
		
		private void Stop()
		{
			_stopwatch.Stop();
			// Reset sets the elapsed time back to zero, so a later Start measures from zero.
			_stopwatch.Reset();
			BackendService.OnCompletedAllActiveRequests -= OnCompletedAllActiveRequestsHandler;
			EnterBackgroundSignal.RemoveListener(OnEnterBackground);
			FatalErrorSignal.RemoveListener(OnFatalError);
		}
	}
}
