/*
 * Parses history JSON into a list of GameEvent items.
 */
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Game;

namespace Alsanor.RoadToGlory.Parser {
    public interface IHistoryParser
    {
        List<GameEvent> Parse(JsonData json);
    }
}
