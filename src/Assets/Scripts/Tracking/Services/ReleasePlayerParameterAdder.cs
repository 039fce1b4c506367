/*
 * Builds tracking data for releasing a player. It records the UI and action, a position_level_age
 * combo, whether the player sits on the bench or in the squad, and the selling price.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Tracking
{
	public class ReleasePlayerParameterAdder : IReleasePlayerParameterAdder
	{
		[Inject]
		public IUserTeam UserTeam { get; set; }

		public Dictionary<string, object> AddParameters(TeamPlayerData teamPlayerData, string ui, string action, int sellingPrice)
		{
			Dictionary<string, object> releasePlayerData = new Dictionary<string, object>();
			releasePlayerData["ui"] = ui;
			releasePlayerData["action"] = action;
			releasePlayerData["st1"] = GetPositionRanAgeCombo(teamPlayerData);
			releasePlayerData["st2"] =  UserTeam.BenchPlayerData().Contains(teamPlayerData) ? 
				"bench" : "squad";
			// A zero selling price is sent as an empty string rather than "0".
			releasePlayerData["st3"] = sellingPrice != 0 ? sellingPrice.ToString() : string.Empty;

			return releasePlayerData;
		}

		private object GetPositionRanAgeCombo(TeamPlayerData teamPlayerData)
		{
			return teamPlayerData.position + "_" +
				teamPlayerData.roundedLevel + "_" +
					teamPlayerData.ageData.age;
		}
	}
}
