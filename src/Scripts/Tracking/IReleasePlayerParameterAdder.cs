/*
 * Returns parameters for a TeamPlayerData, two strings named action and source, and an int
 * sellingPrice.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface IReleasePlayerParameterAdder
    {
        Dictionary<string, object> AddParameters(TeamPlayerData teamPlayerData, string action, string source, int sellingPrice);
    }
}
