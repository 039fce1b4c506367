/*
 * Reads last season's league result into an ILeagueProgression: season number, final position, old
 * and new league level, whether the team went up, and any rewards. Parse first checks that all
 * four required keys exist and yields null otherwise, so callers must handle a missing
 * progression. Rewards are optional and are parsed through the injected rewards parser.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser
{
    public class LeagueProgressionParser : ILeagueProgressionParser
    {
        private const string KEY_PREVIOUS_LEVEL = "previous_level";
        private const string KEY_CURRENT_LEVEL = "current_level";
        private const string KEY_POSITION = "position";
        private const string KEY_SEASON_NUMBER = "season_number";
        private const string KEY_REWARDS = "rewards";

        [Inject]
        public IRewardsParser RewardsParser { get; set; }

        public LeagueProgressionParser()
        {
        }

        public ILeagueProgression Parse(JsonData json)
        {
            return ContainsValidLeagueProgression(json) ? ParseLastSeasonLeagueProgression(json) : null;
        }

        private static bool ContainsValidLeagueProgression(JsonData league)
        {
            var dataDict = league.AsDictionary;
            // The "rewards" key is not part of this check; its absence only leaves Rewards null.
            return dataDict.ContainsKey(KEY_SEASON_NUMBER) && dataDict.ContainsKey(KEY_POSITION) &&
                   dataDict.ContainsKey(KEY_PREVIOUS_LEVEL) && dataDict.ContainsKey(KEY_CURRENT_LEVEL);
        }

        private LeagueProgression ParseLastSeasonLeagueProgression(JsonData league)
        {
            var resultSeasonPreviousLevel = league.ParseInt32(KEY_PREVIOUS_LEVEL);
            var resultSeasonCurrentLevel = league.ParseInt32(KEY_CURRENT_LEVEL);
            // HasBeenPromoted uses a strict comparison: previous 2 and current 3 gives true, while
            // an unchanged level or a drop to 1 gives false.
            return new LeagueProgression
            {
                SeasonNumber = league.ParseInt32(KEY_SEASON_NUMBER),
                Position = league.ParseInt32(KEY_POSITION),
                OldLeagueLevel = resultSeasonPreviousLevel,
                NewLeagueLevel = resultSeasonCurrentLevel,
                HasBeenPromoted = resultSeasonCurrentLevel > resultSeasonPreviousLevel,
                Rewards = league.AsDictionary.ContainsKey(KEY_REWARDS) ? RewardsParser.Parse(league[KEY_REWARDS]) : null
            };
        }
    }
}
