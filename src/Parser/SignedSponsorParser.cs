/*
 * Refreshes the sponsor model's signed sponsorships from the "sponsorships" object, keyed by
 * sponsor category. If that key is missing nothing changes. Otherwise the model is cleared and
 * refilled with only the sponsorships whose end time is still in the future. Each one carries its
 * option, its start and end dates and a per-currency reward table.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Parser
{
    public class SignedSponsorParser : ISignedSponsorParser
    {
        public SignedSponsorParser()
        {
        }

        [Inject]
        public ISponsorModel SponsorModel { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        public void Parse(JsonData data)
        {
            var containsKey = data.AsDictionary.ContainsKey("sponsorships");
            if (!containsKey)
            {
                return;
            }
            var signedSponsors = new List<SignedSponsor>();
            SponsorModel.ClearSignedSponsors();
            var sponsors = data["sponsorships"];
            foreach (var kv in sponsors.AsDictionary)
            {
                var sponsor = kv.Value;
                var end = TimeUtil.ConvertUnixTimeToDateTime(sponsor.ParseDouble("end"));
                // A sponsorship is dropped once the current time reaches its end, so one ending
                // exactly now is already skipped.
                var isCompletedAndNotNewElseCollectable = TimeUtil.CurrentTime >= end;
                if (isCompletedAndNotNewElseCollectable)
                {
                    continue;
                }
                var signedSponsor = new SignedSponsor();
                signedSponsor.SponsorCategory = kv.Key;
                signedSponsor.SponsorType = sponsor.ParseString("option");
                signedSponsor.Collectables = ParseSignedEconomy(sponsor["rewards"]);
                // IsCollectable is true whenever the reward table has at least one entry,
                // regardless of the amounts.
                signedSponsor.IsCollectable = signedSponsor.Collectables.Keys.Count > 0;
                signedSponsor.EndDate = end;
                signedSponsor.StartDate = TimeUtil.ConvertUnixTimeToDateTime(sponsor.ParseDouble("start"));
                signedSponsors.Add(signedSponsor);
            }
            
            SponsorModel.AddSignedSponsors(signedSponsors);
        }

        private Dictionary<EconomyType, int> ParseSignedEconomy(JsonData economy)
        {  
            var signedEconomy = new Dictionary<EconomyType, int>();
            foreach (var kv in economy.AsDictionary)
            {
                // Each reward key must be an EconomyType member name or Enum.Parse throws; the
                // amount is read through its string form.
                var key = (EconomyType) Enum.Parse(typeof(EconomyType), kv.Key);
                var value = Convert.ToInt32(kv.Value.ToString());
                signedEconomy.Add(key, value);
            }
            return signedEconomy;
        }
    }    
}
