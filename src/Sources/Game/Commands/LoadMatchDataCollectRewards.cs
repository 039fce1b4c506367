/*
 * Requests the data for the match with the injected id together with its collected rewards. The
 * reply updates economy state and is then parsed into a post-match object for the success
 * callback.
 */
using Alsanor.RoadToGlory.Net.Http;
using System;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using LitJson;

namespace Alsanor.RoadToGlory.Commands
{
	public class LoadMatchDataCollectRewards : PostCommand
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
		public IEconomyParser EconomyParser { get; set; }

        [Inject]
        public IMatchScheduleFacade MatchScheduleFacade { get; set; }


        public override void Execute()
		{
			Retain ();

			BackendRequest request = RequestFactory.GetMatchDataCollectRewards (MatchId);
			Service.SendRequest(request,
				(response) => 
				{
					var jsonResponse = response.AsJson;

					// Economy is parsed from the same JSON before the match result, so the economy
					// state is already updated when the success handler runs.
					EconomyParser.Parse(jsonResponse);

					var result = MatchParser.Parse(jsonResponse);
					SuccessHandler(result);

					Release();
				}, (error) => {
					ErrorHandler(error);
					// After the error is reported, the command is released rather than failed, so
					// it ends as a normal completion.
					Release(); 
				});
		}
	}
}
