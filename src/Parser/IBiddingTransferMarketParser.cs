/*
 * Parses bidding transfer market JSON and returns nothing to the caller.
 */
using LitJson;

namespace Alsanor.RoadToGlory.Parser
{
    public interface IBiddingTransferMarketParser
    {
        void Parse(JsonData data);
    }
}
