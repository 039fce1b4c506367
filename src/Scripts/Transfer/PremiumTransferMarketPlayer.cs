using System;

namespace Alsanor.RoadToGlory.Transfer
{
    public class PremiumTransferMarketPlayer : TransferMarketPlayer
    {
        // The states the market list asks for by their older names: an evolved scout is one still for hire.
        public static class PremiumPlayerStatus
        {
            public const PremiumStatus EVOLVED = PremiumStatus.NotBought;
        }

        public int PriceInTokens { get; set; }

        public DateTime RefreshesAt { get; set; }

        public PremiumStatus Status { get; set; }
    }
}
