/*
 * Parses one player's JSON into TeamPlayerData.
 */
using LitJson;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Parser
{
    public interface ITeamPlayerParser
    {
        TeamPlayerData ParsePlayer(JsonData data);
    }
}
