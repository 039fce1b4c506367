using LitJson;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Parser
{
    public class UserProfileParser : IUserProfileParser
    {
        [Inject]
        public ITeamParser TeamParser { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        public UserProfilesVO Parse(JsonData jsonData)
        {
            var result = new UserProfilesVO();
            var profiles = JsonValues.Has(jsonData, "profiles") ? jsonData["profiles"] : jsonData;
            if (profiles.IsArray)
            {
                foreach (var profile in profiles.AsArray)
                {
                    result.profiles.Add(ParseProfile(profile));
                }
            }
            else
            {
                foreach (var pair in profiles.AsDictionary)
                {
                    var profile = ParseProfile(pair.Value);
                    if (string.IsNullOrEmpty(profile.team.ID))
                    {
                        profile.team.ID = pair.Key;
                    }
                    result.profiles.Add(profile);
                }
            }
            return result;
        }

        private UserProfileVO ParseProfile(JsonData json)
        {
            return new UserProfileVO
            {
                team = JsonValues.Has(json, "team") ? TeamParser.Parse(json["team"]) : new Team(),
                statistics = JsonValues.Has(json, "statistics") ? UserStatisticsParser.ParseStatistics(json["statistics"]) : new UserStatistics { PastMatchResults = new MatchResult[0] },
                dateCreated = TimeUtil.ConvertUnixTimeToDateTime(JsonValues.Number(json, "date_created")),
                LeagueLevel = JsonValues.Int(json, "league_level")
            };
        }
    }
}
