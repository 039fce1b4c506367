/*
 * Turns post-match JSON into a PostMatchVO.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface IPostMatchDataParser {
        PostMatchVO Parse(JsonData postMatchData);
    }
}
