/*
 * Declares one query that maps a TeamPlayerData to an integer token cost.
 */
namespace Alsanor.RoadToGlory.Teams
{
    public interface ICardTrainingUtil
    {
        int TokenCostToSkipTraining(TeamPlayerData player);
    }
}
