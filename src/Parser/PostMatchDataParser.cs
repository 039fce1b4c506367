/*
 * Builds a PostMatchVO from a response that either wraps the match under a "match" key or is
 * itself the match object, delegating the match to the match parser.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser
{
	public class PostMatchDataParser : IPostMatchDataParser
	{
		public PostMatchDataParser ()
		{
		}

		[Inject]
		public IMatchParser MatchParser { get; set; }

		[Inject]
		public IRewardsParser rewardsParser { get; set; }

		public PostMatchVO Parse (JsonData json)
		{
			MatchVO match;
			SimulationResultsVO simulationResults;

			if (json.AsDictionary.ContainsKey ("match")) {
				this.MatchParser.Parse (json.AsDictionary ["match"], out match, out simulationResults);
			} else {
				this.MatchParser.Parse (json, out match, out simulationResults);
			}

			RewardsVO rewards = null;
			// Rewards are read only in the wrapped form; an unwrapped payload yields null rewards.
			if (json.AsDictionary.ContainsKey ("match")) {
				rewards = rewardsParser.Parse (json.AsDictionary ["rewards"]);
			}

			return new PostMatchVO {match = match, SimulationResults = simulationResults, rewards = rewards};
		}
	}
}
