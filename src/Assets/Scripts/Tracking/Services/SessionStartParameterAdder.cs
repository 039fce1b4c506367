/*
 * Adds the team's rounded level, user name and average age to session-start tracking data.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Tracking
{
	public class SessionStartParameterAdder : ISessionStartParameterAdder
	{
        [Inject]
        public ILeagueModel LeagueModel { get; set; }

        [Inject]
        public ITeamUtil TeamUtil { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

		public void AddParameters(Dictionary<string, object> data)
		{
			data["tlevel"] = TeamUtil.RoundedLevelForTeam(UserTeam.ActivePlayerData());
			data["tname"] = UserController.userName;
			// The age is averaged over the same active player list used for tlevel.
			data["tage"] = TeamUtil.AverageAgeForTeam(UserTeam.ActivePlayerData());
		}
	}
}
