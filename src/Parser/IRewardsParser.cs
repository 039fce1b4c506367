/*
 * Turns rewards JSON into a RewardsVO.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface IRewardsParser
    {
        RewardsVO Parse(JsonData jsonData);
    }
}
