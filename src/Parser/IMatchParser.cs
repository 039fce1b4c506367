/*
 * Parses match JSON into a MatchVO and a SimulationResultsVO, both returned as out parameters.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface IMatchParser {
        void Parse(JsonData jsonData, out MatchVO matchVO, out SimulationResultsVO simulationResultsVO);
    }
}
