/*
 * Returns string-to-object parameter dictionaries, with one overload per transfer market player
 * kind: bidding and premium.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface IBiddingParameterAdder
    {
        Dictionary<string, object> AddParameters(BiddingTransferMarketPlayer transferMarketPlayer);
        Dictionary<string, object> AddParameters(PremiumTransferMarketPlayer transferMarketPlayer);
    }
}
