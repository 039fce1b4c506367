/*
 * Parses signed sponsor JSON and returns nothing to the caller.
 */
using LitJson;

namespace Alsanor.RoadToGlory.Parser
{
    public interface ISignedSponsorParser
    {
        void Parse(JsonData data);
    }
}
