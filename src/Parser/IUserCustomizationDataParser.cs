/*
 * Parses a user customization response and returns nothing to the caller.
 */
using LitJson;

namespace Alsanor.RoadToGlory.Parser {
    public interface IUserCustomizationDataParser {
        void Parse(JsonData response);
    }
}
