/*
 * Builds a MatchSchedule from response JSON and a contract CompetitionType.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface IPracticeMatchScheduleParser {
        MatchSchedule Parse(JsonData responseJson, CompetitionType contractType);
    }
}
