using System;
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser
{
    public class StatsParser : IStatsParser
    {
        public Dictionary<GameStatEnum, int> Parser(JsonData json)
        {
            var stats = new Dictionary<GameStatEnum, int>();
            foreach (var pair in json.AsDictionary)
            {
                GameStatEnum stat;
                if (Enum.TryParse(pair.Key, true, out stat))
                {
                    stats[stat] = JsonValues.Int(json, pair.Key);
                }
            }
            return stats;
        }
    }
}
