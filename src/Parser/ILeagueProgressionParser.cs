/*
 * Turns league progression JSON into an ILeagueProgression record.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface ILeagueProgressionParser {
        ILeagueProgression Parse(JsonData json);
    }
}
