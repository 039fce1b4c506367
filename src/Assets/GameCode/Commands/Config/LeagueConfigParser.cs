/*
 * Turns the "league" section into one LeagueConfig per tier and stores each one in the league
 * configs model. Each tier gets gold and silver levels, a coin scale, an XP multiplier and
 * condition-usage multipliers for each competition type.
 */
using System.Collections.Generic;

using UnityEngine;

using LitJson;
using strange.extensions.command.impl;

using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Utils;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class LeagueConfigParser : IConfigParser, ILeagueConfigParser
    {
        [Inject] public ILeagueConfigsModel LeagueConfigsModel { get; set; }

        public void Parse(JsonData json)
        {
            foreach (KeyValuePair<string, JsonData> pair in json.AsDictionary)
            {
                // Section keys are tier numbers written as strings, such as "3". A non-numeric key
                // makes int.Parse throw, and that ends the whole section.
                int tier = int.Parse(pair.Key);
                var config = new LeagueConfig
                {
                    GoldLevel = pair.Value.ParseInt32("gold_lvl"),
                    SilverLevel = pair.Value.ParseInt32("silver_lvl"),
                    CoinScale = (float) pair.Value.ParseDouble("coin_scale"),
                    XpMultiplier = (float) pair.Value.ParseDouble("xp_multiplier"),
                    ConditionMultipliers = ParseConditionMultipliers(pair.Value["condition_usage"])
                };

                LeagueConfigsModel.AddConfig(tier, config);
            }
        }

        /// <summary>
        /// Maps the three JSON multipliers onto five competition types. "league" and "cup" map one
        /// to one. The single "practice" value is copied to the local, national and international
        /// practice types, so a value of 2 gives all three practice types a multiplier of 2.
        /// </summary>
        private Dictionary<CompetitionType, int> ParseConditionMultipliers(JsonData multiplierJson)
        {
            var multipliers = new Dictionary<CompetitionType, int>();

            multipliers[CompetitionType.league] = multiplierJson.ParseInt32("league");
            multipliers[CompetitionType.cup] = multiplierJson.ParseInt32("cup");

            int multiplierPractice = multiplierJson.ParseInt32("practice");

            multipliers[CompetitionType.practice_local] = multiplierPractice;
            multipliers[CompetitionType.practice_national] = multiplierPractice;
            multipliers[CompetitionType.practice_international] = multiplierPractice;

            return multipliers;
        }

        public string JsonKey ()
        {
            return "league";
        }
    }
}
