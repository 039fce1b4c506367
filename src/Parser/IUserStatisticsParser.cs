/*
 * Turns user statistics JSON into a UserStatistics struct.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface IUserStatisticsParser {
        UserStatistics Parse(JsonData jsonData);
    }
}
