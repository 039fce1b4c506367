/*
 * Fetches the league table, parses it into a list of league items and stores that list in the
 * league model. On error the model is left untouched and the command fails.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Commands
{
    public class LoadLeagueTable : Command
    {
        [Inject]
        public IBackendService BackendService { get; set; }

        [Inject]
        public IBackendRequestFactory BackendRequestFactory { get; set; }

        [Inject]
        public ILeagueModel LeagueModel {get;set;}
		
		[Inject]
		public ILeagueParser LeagueParser {get;set;}

		public override void Execute()
		{
			// Retain holds the command open until the asynchronous reply calls Release or Fail.
			Retain();
			var request = BackendRequestFactory.GetLeague();
			BackendService.SendRequest(request, 
				(response) =>
				{
					List<LeagueItem> results = LeagueParser.ParseLeague(response.AsJson);
					LeagueModel.SetLeague(results);
					Release();
				},
				(error) =>
				{
					Fail();
				});
		}
		
	}
}
