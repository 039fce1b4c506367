/*
 * Turns a league standings payload into a list of LeagueItem rows, one per entry of its "league"
 * array. Each row's stats are read field by field and its rank comes from its place in the array.
 * A row is flagged as the user's own when its team ID matches the current user's ID. Its logo is
 * looked up through the customization parser and emblem model only when customization data is
 * present.
 */
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Parser
{
	public class LeagueParser : ILeagueParser
	{
		public LeagueParser ()
		{
		}

		[Inject]
		public IUserController userController { get; set; }

		[Inject]
		public ICustomizationDataParser CustomizationDataParser { get; set; }

		[Inject]
		public IEmblemDataModel EmblemDataModel{ get; set; }

		public List<LeagueItem> ParseLeague (JsonData league)
		{
			var dataList = new List<LeagueItem> ();

			var dataDict = league.AsDictionary;
			// Without a "league" key the result is an empty list rather than null.
			if (dataDict.ContainsKey ("league")) {
				var leagueItems = dataDict ["league"];

				var count = 0;
				foreach (var item in leagueItems.AsArray) {
					// count++ passes the zero-based index before incrementing, so the first entry
					// receives 0 and ends up at position 1.
					dataList.Add (ParseLeagueItem (item, count++));
				}
			}

			return dataList;
		}

		private LeagueItem ParseLeagueItem (JsonData item, int count)
		{
			var data = new LeagueItem ();

			data.wins = item.ParseInt32 ("wins");
			data.teamName	= item.ParseString ("team_name");
			data.teamID		= item.ParseString ("team_id");
			data.points		= item.ParseInt32 ("points");
			data.matchesPlayed		= item.ParseInt32 ("matches_played");
			data.losses				= item.ParseInt32 ("losses");
			data.goalsScored		= item.ParseInt32 ("goals_scored");
			data.goalsConceded		= item.ParseInt32 ("goals_conceded");
			data.draws				= item.ParseInt32 ("draws");
			data.isOwnTeam			= data.teamID.Equals (userController.userID);
			data.position			= count + 1;

			if (item.AsDictionary.ContainsKey ("customization")) {
				var customizationData = CustomizationDataParser.Parse (item ["customization"]);
				data.TeamLogo = EmblemDataModel.GetEmblem (customizationData.EmblemId);
			}

			return data;
		}
	}
}
