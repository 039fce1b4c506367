using System;

namespace Alsanor.RoadToGlory.Teams
{
    public class InjuryUtil : IInjuryUtil
    {
        public int RequiredInjuryTokenForPlayer(TeamPlayerData player)
        {
            if (player.injured <= 0)
            {
                return 0;
            }
            float daysPerToken = Constants.INJURY_TOKEN_INJURY_SKIPTIME_IN_DAYS;
            return daysPerToken > 0f ? (int)Math.Ceiling(player.injured / daysPerToken) : player.injured;
        }
    }
}
