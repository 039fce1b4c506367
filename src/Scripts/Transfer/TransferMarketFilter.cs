using System.Collections.Generic;
using System.Linq;

namespace Alsanor.RoadToGlory.Transfer
{
    public class TransferMarketFilter : IBiddingFilter
    {
        public BiddingAgeFilter AgeFilter { get; set; } = new BiddingAgeFilter();

        public BiddingPositionFilter PositionFilter { get; set; } = new BiddingPositionFilter();

        public IEnumerable<BiddingTransferMarketPlayer> Filter(IEnumerable<BiddingTransferMarketPlayer> transferMarketPlayers)
        {
            return PositionFilter.Filter(AgeFilter.Filter(transferMarketPlayers));
        }

        public int NumberOfPlayersAfterFiltering(IEnumerable<BiddingTransferMarketPlayer> transferMarketPlayers)
        {
            return Filter(transferMarketPlayers).Count();
        }
    }
}
