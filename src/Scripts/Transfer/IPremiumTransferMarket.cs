/*
 * Specializes the transfer market for PremiumTransferMarketPlayer with a buy call and an expiry
 * DateTime.
 */
using System;

namespace Alsanor.RoadToGlory.Transfer
{
    public interface IPremiumTransferMarket : ITransferMarket<PremiumTransferMarketPlayer>
    {
        void BuyPlayer(PremiumTransferMarketPlayer player);

        DateTime GetExpiryDate();
    }
}
