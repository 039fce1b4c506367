using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models
{
    public class Team
    {
        public string ID { get; set; }

        public string name { get; set; }

        public IList<PlayerVO> players { get; set; } = new List<PlayerVO>();

        public CustomizationDataVO CustomizationData { get; set; } = new CustomizationDataVO();
    }
}
