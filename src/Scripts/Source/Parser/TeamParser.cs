using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Parser
{
    public class TeamParser : ITeamParser
    {
        [Inject]
        public ICustomizationDataParser CustomizationDataParser { get; set; }

        [Inject]
        public IFormationParser FormationParser { get; set; }

        public Team Parse(JsonData jsonData)
        {
            var team = new Team
            {
                ID = JsonValues.Text(jsonData, "id", JsonValues.Text(jsonData, "team_id")),
                name = JsonValues.Text(jsonData, "name", JsonValues.Text(jsonData, "team_name"))
            };
            if (JsonValues.Has(jsonData, "customization"))
            {
                team.CustomizationData = CustomizationDataParser.Parse(jsonData["customization"]);
            }
            var formation = JsonValues.Has(jsonData, "formation")
                ? FormationParser.ParseFormation(jsonData["formation"])
                : new Dictionary<string, GridPoint>();
            if (JsonValues.Has(jsonData, "players"))
            {
                var players = jsonData["players"];
                if (players.IsArray)
                {
                    foreach (var player in players.AsArray)
                    {
                        team.players.Add(ParsePlayer(JsonValues.Text(player, "id"), player, formation));
                    }
                }
                else
                {
                    foreach (var pair in players.AsDictionary)
                    {
                        team.players.Add(ParsePlayer(pair.Key, pair.Value, formation));
                    }
                }
            }
            return team;
        }

        private static PlayerVO ParsePlayer(string id, JsonData json, Dictionary<string, GridPoint> formation)
        {
            float level = (float)JsonValues.Number(json, "level", 1);
            GridPoint point;
            if (!formation.TryGetValue(id ?? string.Empty, out point) && JsonValues.Has(json, "grid_point"))
            {
                var parts = json["grid_point"].ToString().Split(',');
                point = new GridPoint(int.Parse(parts[0]), int.Parse(parts[1]));
            }
            return new PlayerVO
            {
                ID = id,
                name = JsonValues.Text(json, "last_name", JsonValues.Text(json, "name", string.Empty)),
                level = level,
                oldLevel = (float)JsonValues.Number(json, "old_level", level),
                type = JsonValues.Enum(json, "position", PlayerTypes.NONE),
                gridPoint = point
            };
        }
    }
}
