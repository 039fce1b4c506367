/*
 * Requests practice match candidates from the backend. The parsed result goes to an injected
 * success callback, and any error goes to an injected error callback.
 */
using System;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Commands {
	public class GetPracticeMatchCandidates : PostCommand {
		[Inject]
		public Action<PracticeMatchCandidatesVO> SuccessHandler { get; set; }
		[Inject]
		public Action<Exception> ErrorHandler { get; set; }
		[Inject]
		public IPracticeMatchCandidatesParser PracticeMatchCandidatesParser { get; set; }

		public GetPracticeMatchCandidates ()
		{
		}

		public override void Execute()
		{
			// Retain keeps the command alive after Execute returns, so one of the response
			// callbacks can finish it with Release or Fail.
			Retain ();

			BackendRequest request = RequestFactory.GetPracticeMatchCandidates ();
			Service.SendRequest(request,
				(response) => {
					var result = PracticeMatchCandidatesParser.Parse (response.AsJson);
					SuccessHandler (result);
					Release();
				}, error => {
					// The error reaches the caller's handler before Fail marks the command as
					// failed.
					ErrorHandler(error);
					Fail();
				});
		}
	}
}
