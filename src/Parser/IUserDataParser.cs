/*
 * Parses user data JSON and returns nothing to the caller.
 */
using LitJson;

namespace Alsanor.RoadToGlory.Parser {
    public interface IUserDataParser {
        void Parse(JsonData jsonData);
    }
}
