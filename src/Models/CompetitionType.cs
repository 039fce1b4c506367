/*
 * Competition kinds, with none as the zero default. none is also the default argument of
 * IMatchProvider.GetNextUpcomingMatch.
 */
namespace Alsanor.RoadToGlory.Models {
    public enum CompetitionType {
        none,
        league,
        cup,
        amateur_league,
        practice_local,
        practice_national,
        practice_international
    }
}
