/*
 * Turns user profile JSON into a UserProfilesVO.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser {
    public interface IUserProfileParser {
        UserProfilesVO Parse(JsonData jsonData);
    }
}
