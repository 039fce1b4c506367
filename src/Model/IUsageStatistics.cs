/*
 * Counts consecutive game starts and team drills, checks for a streak of sessions per day over
 * several days, and can be cleared.
 */
namespace Alsanor.RoadToGlory.Model
{
    public interface IUsageStatistics
    {
        void GameStart();
        void TeamDrillApplied();

        int NumberOfConsecutiveTeamDrills { get; }
        int NumberOfConsecutiveGameStarts { get; }

        bool HasConsecutiveSessionsPerDay(int numberOfDays, int numberOfSessions);
        void Clear();
    }
}
