/*
 * Keeps every known team in a list and returns them by ID, creating a team the first time an ID is
 * requested.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alsanor.RoadToGlory.Models
{
	public class TeamsModel : ITeamsModel
	{
		private readonly IList<Team> _all = new List<Team>();

		public IList<Team> All
		{
			get { return _all; }
		}

		public void Add(Team team)
		{
			All.Add(team);
		}

		public Team GetTeamById(string teamId)
		{
			// Creates on a miss, so the result is never null and later calls with the same ID
			// return the same instance.
			Team team = All.FirstOrDefault(t => t.ID == teamId);

			if (team == null)
			{
				team = new Team()
				{
					ID = teamId
				};
				Add(team);
			}

			return team;
		}
	}
}
