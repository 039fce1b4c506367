using LitJson;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Parser
{
    public class UserDataParser : IUserDataParser
    {
        [Inject]
        public IUserController UserController { get; set; }

        public void Parse(JsonData jsonData)
        {
            if (JsonValues.Has(jsonData, "user_id"))
            {
                UserController.userID = JsonValues.Text(jsonData, "user_id");
            }
            if (JsonValues.Has(jsonData, "team_name"))
            {
                UserController.userName = JsonValues.Text(jsonData, "team_name");
            }
            if (JsonValues.Has(jsonData, "league_level"))
            {
                UserController.LeagueLevel = JsonValues.Int(jsonData, "league_level");
            }
            if (JsonValues.Has(jsonData, "day_of_season"))
            {
                UserController.DayOfSeason = JsonValues.Int(jsonData, "day_of_season");
            }
        }
    }
}
