/*
 * Splits one match JSON object into the match summary (ID, both teams, goals) and the per-team
 * simulation results plus match history. Both are returned through out parameters that are always
 * freshly created.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser
{
	public class MatchParser : IMatchParser
	{
		public MatchParser ()
		{
		}

		[Inject]
		public ITeamParser TeamParser { get; set; }

		[Inject]
		public ISimulationResultParser SimulationResultParser { get; set; }

		[Inject]
		public IHistoryParser HistoryParser { get; set; }

		public void Parse (JsonData jsonData, out MatchVO matchVO, out SimulationResultsVO simulationResultsVO)
		{
			matchVO = new MatchVO ();
			simulationResultsVO = new SimulationResultsVO ();

			// "home_team", "away_team" and "history" are read without a presence check, so the
			// payload must carry them; "sim_results" is optional per team.
			JsonData hometeamJson = jsonData.AsDictionary ["home_team"];
			JsonData awayTeamJson = jsonData.AsDictionary ["away_team"];
			matchVO.matchId = jsonData.ParseString ("match_id");
			matchVO.homeTeam = this.TeamParser.Parse (hometeamJson);
			matchVO.homeGoals = jsonData.ParseInt32 ("home_goals");
			matchVO.awayTeam = this.TeamParser.Parse (awayTeamJson);
			matchVO.awayGoals = jsonData.ParseInt32 ("away_goals");

			// When a team has no "sim_results", its side of simulationResultsVO stays unset.
			if (hometeamJson.AsDictionary.ContainsKey ("sim_results")) {
				JsonData homeSimResultsJson = hometeamJson.AsDictionary ["sim_results"];
				simulationResultsVO.home = SimulationResultParser.Parse (homeSimResultsJson);
			}

			if (awayTeamJson.AsDictionary.ContainsKey ("sim_results")) {
				JsonData awaySimResultsJson = awayTeamJson.AsDictionary ["sim_results"];
				simulationResultsVO.away = this.SimulationResultParser.Parse (awaySimResultsJson);
			}
			simulationResultsVO.history = this.HistoryParser.Parse (jsonData.AsDictionary ["history"]);
		}
	}
}
