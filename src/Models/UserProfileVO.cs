using System;

namespace Alsanor.RoadToGlory.Models
{
    public class UserProfileVO
    {
        public Team team { get; set; }

        public UserStatistics statistics { get; set; }

        public DateTime dateCreated { get; set; }

        public int LeagueLevel { get; set; }
    }
}
