using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models
{
    public class RewardsVO
    {
        public int Coins { get; set; }

        public int Tokens { get; set; }

        public int RestingTokens { get; set; }

        public int HealingTokens { get; set; }

        public List<CardType> Cards { get; set; } = new List<CardType>();

        public BonusReward BonusReward { get; set; }
    }
}
