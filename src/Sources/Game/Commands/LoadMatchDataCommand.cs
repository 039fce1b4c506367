/*
 * Fetches the post-match data for the injected match id and passes the parsed result to the
 * success callback, or the error to the error callback. Unlike the PostCommand-based loaders, it
 * injects its own backend service and request factory and parses no game or economy state.
 */
using Alsanor.RoadToGlory.Net.Http;
using System;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using LitJson;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands
{
	public class LoadMatchDataCommand : Command
	{
		[Inject]
		public String MatchId { get; set; }

		[Inject]
		public Action<PostMatchVO> SuccessHandler { get; set; }

		[Inject]
		public Action<Exception> ErrorHandler { get; set; }

		[Inject]
		public IPostMatchDataParser MatchParser { get; set; }

        [Inject]
        public IBackendRequestFactory RequestFactory { get; set; }

        [Inject]
        public IBackendService Service { get; set; }

        public override void Execute()
		{
			Retain ();

			BackendRequest request = RequestFactory.GetMatchData(MatchId);
			Service.SendRequest(request, 
				(response) =>
                {
					var jsonResponse = response.AsJson;
					var result = MatchParser.Parse(jsonResponse);
					SuccessHandler(result);

					Release();
				}, (error) => {
					ErrorHandler(error);
					// Calling Release after the error handler ends the command as completed, not
					// failed.
					Release();
				});
        }
    }
}
