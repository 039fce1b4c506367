/*
 * Stores a LeagueConfig per league level and returns it for a given level or for the current
 * league.
 */
namespace Alsanor.RoadToGlory.Models {
    public interface ILeagueConfigsModel {
        void AddConfig(int leagueLevel, LeagueConfig config);
        LeagueConfig GetConfigForCurrentLeague();
        LeagueConfig GetConfigForLevel(int leagueLevel);
    }
}
