/*
 * Parses stats JSON into integer values keyed by GameStatEnum.
 */
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface IStatsParser
    {
        Dictionary<GameStatEnum, int> Parser(JsonData json);
    }
}
