using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Transfer
{
    public interface IBiddingFilter
    {
        IEnumerable<BiddingTransferMarketPlayer> Filter(IEnumerable<BiddingTransferMarketPlayer> transferMarketPlayers);
    }
}
