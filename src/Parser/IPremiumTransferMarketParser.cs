/*
 * Parses premium transfer market JSON and returns nothing to the caller.
 */
using LitJson;

namespace Alsanor.RoadToGlory.Parser
{
    public interface IPremiumTransferMarketParser
    {
        void Parse(JsonData data);
    }
}
