using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models
{
    public class UserProfilesVO
    {
        public List<UserProfileVO> profiles { get; set; } = new List<UserProfileVO>();
    }
}
