/*
 * Builds a MatchSchedule for a practice match between the current user's team at home and the
 * opponent named in the response. Both teams are fetched from the teams model by ID, then their
 * names and customization are overwritten. The home side takes them from the user controller and
 * stored user customization, the away side from the response. The match time is read as Unix time
 * and converted to a DateTime.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Parser
{
    public class PracticeMatchScheduleParser : IPracticeMatchScheduleParser
    {
        public PracticeMatchScheduleParser()
        {

        }

		[Inject]
		public ITeamsModel TeamsModel { get; set; }

        [Inject]
		public ITimeUtil TimeUtil { get; set; }

		[Inject]
		public ICustomizationDataParser CustomizationDataParser { get; set; }

		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public IUserCustomizationData UserCustomizationData { get; set; }

        public MatchSchedule Parse(JsonData responseJson, CompetitionType contractType)
        {
            MatchSchedule schedule = new MatchSchedule();

            schedule.CompetitionType = contractType;
            schedule.MatchID = responseJson.ParseString("match_id");

            string awayTeamId = responseJson.ParseString("team_id");
            schedule.AwayTeam = TeamsModel.GetTeamById(awayTeamId);
            schedule.HomeTeam = TeamsModel.GetTeamById(UserController.userID);


            long matchTimeLong = System.Convert.ToInt64(responseJson.ParseDouble("match_time"));
            schedule.matchDate = TimeUtil.ConvertUnixTimeToDateTime(matchTimeLong);
            // Names are set after the team lookups, so the user's name and the response's
            // team_name replace whatever the model's Team carried.
            schedule.HomeTeam.name = UserController.userName;
            schedule.AwayTeam.name = responseJson.ParseString("team_name");

            schedule.HomeTeam.CustomizationData = new CustomizationDataVO
            {
                EmblemId = UserCustomizationData.EmblemId,
                HomeJerseyId = UserCustomizationData.HomeJerseyId,
                AwayJerseyId = UserCustomizationData.AwayJerseyId
            };

            // Without a "customization" key the away team gets an empty CustomizationDataVO, not
            // null.
            var customizationDataVo = new CustomizationDataVO();

            if (responseJson.AsDictionary.ContainsKey ("customization")) {
				customizationDataVo = CustomizationDataParser.Parse (responseJson ["customization"]);
			}

            schedule.AwayTeam.CustomizationData = customizationDataVo;

            return schedule;
        }
    }
}
