using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Models
{
    public class SponsorConfig
    {
        public string SponsorCategory { get; set; }

        public string SponsorType { get; set; }

        public string Hash
        {
            get { return SponsorCategory + "_" + SponsorType; }
        }

        public int ContractDuration { get; set; }

        public int TerminateCostDaily { get; set; }

        public int TerminateCostInit { get; set; }

        public Dictionary<EconomyType, int> CompletionRewards { get; set; } = new Dictionary<EconomyType, int>();

        public Dictionary<EconomyType, int> DailyRewards { get; set; } = new Dictionary<EconomyType, int>();

        public Dictionary<EconomyType, int> FirstDayRewards { get; set; } = new Dictionary<EconomyType, int>();

        public Dictionary<EconomyType, int> SigningRewards { get; set; } = new Dictionary<EconomyType, int>();
    }
}
