/*
 * Turns team JSON into a Team.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface ITeamParser {
        Team Parse(JsonData jsonData);
    }
}
