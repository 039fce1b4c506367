/*
 * Parses the game state JSON and returns nothing to the caller.
 */
using LitJson;

namespace Alsanor.RoadToGlory.Parser {
    public interface IGameStateParser {
        void Parse(JsonData gameState);
    }
}
