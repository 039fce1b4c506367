/*
 * Parses a whole schedule list without returning anything, or parses one schedule into a
 * MatchSchedule.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface IScheduleParser {
        void ParseScheduleList(JsonData schedule);
        MatchSchedule ParseSingleSchedule(JsonData scheduleJson);
    }
}
