using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Models
{
    public class BonusReward
    {
        public EconomyType Type { get; set; }

        public int Amount { get; set; }
    }
}
