/*
 * Match provider for amateur matches that builds schedules and reports whether a given match is
 * blocked.
 */
namespace Alsanor.RoadToGlory.Models {
    public interface IAmateurMatchScheduler : IMatchProvider {
        void CreateSchedules();
        bool IsMatchBlocked(MatchSchedule schedule);
    }
}
