using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Models
{
    public class PlayerVO
    {
        public string ID { get; set; }

        public string name { get; set; }

        public float level { get; set; }

        public float oldLevel { get; set; }

        public PlayerTypes type { get; set; }

        public GridPoint gridPoint { get; set; }
    }
}
