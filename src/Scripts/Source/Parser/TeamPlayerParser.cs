using LitJson;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Parser
{
    public class TeamPlayerParser : ITeamPlayerParser
    {
        [Inject]
        public IAgeModel AgeModel { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        public TeamPlayerData ParsePlayer(JsonData data)
        {
            var ability = JsonValues.Text(data, "ability");
            return new TeamPlayerData
            {
                ID = JsonValues.Text(data, "id"),
                firstName = JsonValues.Text(data, "first_name", string.Empty),
                lastName = JsonValues.Text(data, "last_name", string.Empty),
                country = JsonValues.Text(data, "country", string.Empty),
                number = JsonValues.Int(data, "number"),
                position = JsonValues.Enum(data, "position", PlayerTypes.NONE),
                rawLevel = (float)JsonValues.Number(data, "level", 1),
                ageData = AgeModel.GetConfigForAge(JsonValues.Int(data, "age", 18)),
                condition = (float)JsonValues.Number(data, "condition", Constants.PLAYER_MAX_CONDITION),
                injured = JsonValues.Int(data, "injured"),
                injuryTimestamp = (long)JsonValues.Number(data, "injury_timestamp"),
                redCards = JsonValues.Int(data, "red_cards"),
                nextCardTraining = TimeUtil.ConvertUnixTimeToDateTime(JsonValues.Number(data, "training_timeout")),
                passing = new PlayerStat(JsonValues.Int(data, "passing")),
                intercepting = new PlayerStat(JsonValues.Int(data, "intercepting")),
                control = new PlayerStat(JsonValues.Int(data, "control")),
                tackling = new PlayerStat(JsonValues.Int(data, "tackling")),
                scoring = new PlayerStat(JsonValues.Int(data, "scoring")),
                blocking = new PlayerStat(JsonValues.Int(data, "blocking")),
                specialAbility = new SpecialPlayerAbility
                {
                    type = string.IsNullOrEmpty(ability) ? null : ability,
                    currentXP = JsonValues.Int(data, "special_xp"),
                    requiredXP = JsonValues.Int(data, "required_xp")
                }
            };
        }
    }
}
