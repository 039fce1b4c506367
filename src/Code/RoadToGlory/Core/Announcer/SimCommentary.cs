using UnityEngine;

namespace Alsanor.RoadToGlory.Announcer
{
    public class SimCommentary
    {
        public string Commentary { get; set; }

        public bool IsGoal { get; set; }

        public bool IsHome { get; set; }

        public Sprite TeamEmblem { get; set; }
    }
}
