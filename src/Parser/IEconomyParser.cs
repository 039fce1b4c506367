/*
 * Parses economy data out of the game state JSON and returns nothing.
 */
using LitJson;

namespace Alsanor.RoadToGlory.Parser 
{
    public interface IEconomyParser
    {
        void Parse(JsonData gameState);
    }
}
