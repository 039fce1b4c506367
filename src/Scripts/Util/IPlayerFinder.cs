/*
 * Picks one PlayerVO from a list, given a GridPoint formation position.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Util
{
    public interface IPlayerFinder
    {
        PlayerVO FindClosestPlayerFromFormationPosition(IList<PlayerVO> players, GridPoint position);
    }
}
