/*
 * Declares a player's ID, number, position and levels; roundedLevel is the only member without a
 * setter.
 */
namespace Alsanor.RoadToGlory.Teams
{
    public interface IPlayerData
    {
        string ID { get; set; }

        float rawLevel { get; set; }

        float roundedLevel { get; }

        PlayerTypes position { get; set; }

        int number { get; set; }
    }
}
