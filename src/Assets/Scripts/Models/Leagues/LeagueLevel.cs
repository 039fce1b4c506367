/*
 * Value holder pairing a league level number with its gold and silver values, stored as floats.
 */
namespace Alsanor.RoadToGlory.Models
{
    public class LeagueLevel : ILeagueLevel
    {
        public LeagueLevel(int level, float goldLevel, float silverLevel)
        {
            Level = level;
            Gold = goldLevel;
            Silver = silverLevel;
        }

        public int Level { get; set; }
        public float Gold { get; set; }
        public float Silver { get; set; }
    }
}
