/*
 * Parses formation JSON into grid points keyed by string.
 */
using System.Collections.Generic;
using LitJson;

namespace Alsanor.RoadToGlory.Parser
{
    public interface IFormationParser
    {
        Dictionary<string, GridPoint> ParseFormation(JsonData data);
    }
}
