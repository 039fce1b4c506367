/*
 * Loads cup, league-progression and practice-match rewards from the "rewards" section into the
 * rewards model. The injected rewards parser turns each JSON reward block into a RewardsVO. Each
 * of the three groups is read only when its key is present.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LitJson;

using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class RewardsConfigParser : IConfigParser, IRewardsConfigParser
    {
        [Inject]
        public IRewardsModel RewardsModel { get; set; }

        [Inject]
        public ICupsModel CupsModel { get; set; }

        [Inject]
        public IRewardsParser RewardsParser { get; set; }

        public void Parse(JsonData json)
        {
            IDictionary<String, JsonData> configData = json.AsDictionary;

            //cup
            if (configData.ContainsKey("cup"))
            {
                IDictionary<string, JsonData> cupData = configData["cup"].AsDictionary;
                // Expects one "roundN" entry for each round from 1 up to the cup model's
                // MaxCupRound. For example, a MaxCupRound of 4 reads round1 through round4. A
                // missing round makes the dictionary indexer throw, and the remaining rewards are
                // not loaded.
                for (int round = 1; round <= CupsModel.MaxCupRound; round++)
                {
                    JsonData roundRewardsData = cupData["round" + round];
                    RewardsVO roundRewards = RewardsParser.Parse(roundRewardsData);
                    RewardsModel.AddCupRoundRewards(round, roundRewards);
                }

                // The champion's reward is stored on its own, apart from the per-round rewards.
                JsonData championRewardsData = cupData["win"];
                RewardsModel.CupChampionsReward = RewardsParser.Parse(championRewardsData);
            }

            if (configData.ContainsKey("progression"))
            {
                //progression
                IDictionary<string, JsonData> progressionData = configData["progression"].AsDictionary;
                foreach (KeyValuePair<string, JsonData> pair in progressionData)
                {
                    int tier;
                    // Only keys that parse as integers are treated as tiers. Any other key under
                    // "progression" is skipped silently.
                    bool parsed = int.TryParse(pair.Key, out tier);
                    if (parsed)
                    {
                        RewardsVO progressionRewards = RewardsParser.Parse(pair.Value);
                        RewardsModel.AddLeagueProgressionRewards(tier, progressionRewards);
                    }
                }
            }

            //challenge
            ParsePracticeMatchReward(configData, CompetitionType.practice_local);
            ParsePracticeMatchReward(configData, CompetitionType.practice_national);
            ParsePracticeMatchReward(configData, CompetitionType.practice_international);
        }

        /// <summary>
        /// The JSON key is the enum member's name, for example "practice_local". Only the nested
        /// "win" block is read as that competition type's reward.
        /// </summary>
        private void ParsePracticeMatchReward(IDictionary<String, JsonData> json, CompetitionType competitionType)
        {
            if (json.ContainsKey(competitionType.ToString()))
            {
                JsonData rewardsJsonData = json[competitionType.ToString()];
                RewardsVO rewards = RewardsParser.Parse(rewardsJsonData["win"]);
                RewardsModel.AddPracticeMatchRewards(competitionType, rewards);
            }
        }
		
        public string JsonKey ()
        {
            return "rewards";
        }
    }
}
