/*
 * Declares a model that is given an int-to-int threshold dictionary and is queried by league level
 * or by tier, all as ints.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Teams
{
    public interface ILeagueTiersModel
    {
        void SetThresholds(Dictionary<int, int> thresholds);
        int GetTierForLeagueLevel(int leagueLevel);
        int GetTierProgressForLeagueLevel(int leagueLevel);
        int GetAmountOfLeagueLevelsInTier(int tier);
    }
}
