/*
 * Reports the positions of substituted-in players as a list of position strings.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Model
{
    public interface IFormationChanges
    {
        IList<string> GetSubbedInPlayersPositions();
    }
}
