/*
 * Declares one query that maps a TeamPlayerData to an integer token count.
 */
namespace Alsanor.RoadToGlory.Teams
{
    public interface IInjuryUtil
    {
        int RequiredInjuryTokenForPlayer(TeamPlayerData player);
    }
}
