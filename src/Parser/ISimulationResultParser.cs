/*
 * Turns simulation result JSON into a SimulationResultVO.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface ISimulationResultParser {
        SimulationResultVO Parse(JsonData json);
    }
}
