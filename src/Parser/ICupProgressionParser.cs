/*
 * Turns cup progression JSON into an ICupProgression record.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface ICupProgressionParser {
        ICupProgression Parse(JsonData json);
    }
}
