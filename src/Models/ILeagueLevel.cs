/*
 * A league level number with gold and silver values stored as floats.
 */
namespace Alsanor.RoadToGlory.Models {
    public interface ILeagueLevel
    {
        int Level { get; set; }
        float Gold { get; set; }
        float Silver { get; set; }
    }
}
