using System;
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Parser
{
    public class UserStatisticsParser : IUserStatisticsParser
    {
        [Inject]
        public IUserController UserController { get; set; }

        // A game state without "statistics" keeps the statistics the user has.
        public UserStatistics Parse(JsonData jsonData)
        {
            return JsonValues.Has(jsonData, "statistics") ? ParseStatistics(jsonData["statistics"]) : UserController.statistics;
        }

        public static UserStatistics ParseStatistics(JsonData json)
        {
            var results = new List<MatchResult>();
            if (JsonValues.Has(json, "past_match_results"))
            {
                foreach (var result in json["past_match_results"].AsArray)
                {
                    MatchResult parsed;
                    results.Add(Enum.TryParse(result.ToString(), true, out parsed) ? parsed : MatchResult.NotPlayed);
                }
            }
            return new UserStatistics
            {
                PositionInLeague = JsonValues.Int(json, "position_in_league"),
                PositionInWeeklyCup = JsonValues.Int(json, "position_in_weekly_cup"),
                PositionInChampionsCup = JsonValues.Int(json, "position_in_champions_cup"),
                PastMatchResults = results.ToArray(),
                GoalsFor = (float)JsonValues.Number(json, "goals_for"),
                GoalsAgainst = (float)JsonValues.Number(json, "goals_against"),
                AttemptsFor = (float)JsonValues.Number(json, "attempts_for"),
                AttemptsAgainst = (float)JsonValues.Number(json, "attempts_against"),
                Passes = (float)JsonValues.Number(json, "passes"),
                PassesCompleted = (float)JsonValues.Number(json, "passes_completed"),
                Possesion = (float)JsonValues.Number(json, "possesion"),
                AveragePlayerAge = (float)JsonValues.Number(json, "average_player_age")
            };
        }
    }
}
