using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Util
{
    public class PlayerFinder : IPlayerFinder
    {
        public PlayerVO FindClosestPlayerFromFormationPosition(IList<PlayerVO> players, GridPoint position)
        {
            if (players == null || position == null)
            {
                return null;
            }
            PlayerVO closest = null;
            int best = int.MaxValue;
            foreach (var player in players)
            {
                if (player == null || player.gridPoint == null)
                {
                    continue;
                }
                int dx = player.gridPoint.x - position.x;
                int dy = player.gridPoint.y - position.y;
                int distance = dx * dx + dy * dy;
                if (distance < best)
                {
                    best = distance;
                    closest = player;
                }
            }
            return closest;
        }
    }
}
