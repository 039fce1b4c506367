/*
 * Parses league JSON into a list of LeagueItem entries.
 */
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Parser
{
    public interface ILeagueParser
    {
        List<LeagueItem> ParseLeague(JsonData league);
    }
}
