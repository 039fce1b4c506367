/*
 * Rebuilds the sponsor model from the "sponsorships" section. It first clears the model, then
 * walks a two-level dictionary of categories and sponsors. For each sponsor it adds a
 * SponsorConfig holding the contract length, the termination costs and four reward sets.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Commands.Config
{
    public class SponsorConfigParser : IConfigParser, ISponsorConfigParser
    {
        [Inject]
        public ISponsorModel SponsorModel
        {
            get;
            set;
        }


        public void Parse(LitJson.JsonData json)
        {
            // Clearing first means that parsing again replaces the sponsors instead of adding
            // duplicates.
            SponsorModel.ClearSponsors();
            foreach (var kvp in json.AsDictionary)
            {
                ParseCategory(kvp.Value, kvp.Key);
            }
        }


        public string JsonKey()
        {
            return "sponsorships";
        }


        private void ParseCategory(LitJson.JsonData category, string categoryName)
        {
            foreach (var kvp in category.AsDictionary)
            {
                ParseSponsor(kvp.Value, kvp.Key, categoryName);
            }
        }


        /// <summary>
        /// The sponsor's JSON key becomes SponsorType, and the key of its enclosing category
        /// becomes SponsorCategory.
        /// </summary>
        private void ParseSponsor(LitJson.JsonData json, string sponsorName, string categoryName)
        {
            var config = new SponsorConfig
            {
                SponsorCategory = categoryName,
                SponsorType = sponsorName,
                ContractDuration = json.ParseInt32("contract_length"),
                TerminateCostDaily = json.ParseInt32("terminate_cost_daily"),
                TerminateCostInit = json.ParseInt32("terminate_cost_init"),
                CompletionRewards = ParseEconomy(json["completion_rewards"]),
                DailyRewards = ParseEconomy(json["daily_rewards"]),
                FirstDayRewards = ParseEconomy(json["day_1_rewards"]),
                SigningRewards = ParseEconomy(json["signing_rewards"])
            };

            SponsorModel.AddSponsor(config);
        }


        /// <summary>
        /// Each reward block holds a single type/amount pair, so the result always has exactly one
        /// entry; a block whose type parses to EconomyType.coins with an amount of 50 yields a
        /// dictionary mapping coins to 50.
        /// </summary>
        private static Dictionary<EconomyType, int> ParseEconomy(LitJson.JsonData economy)
        {
            var rewardsDict = new Dictionary<EconomyType, int>();
            var type = economy.ParseEnum<EconomyType>("type");
            var amount = economy.ParseInt32("amount");
            rewardsDict.Add(type, amount);
            return rewardsDict;
        }
    }
}
