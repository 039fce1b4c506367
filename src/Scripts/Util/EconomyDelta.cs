namespace Alsanor.RoadToGlory.Economy
{
    public class EconomyDelta
    {
        public int Coins { get; set; }

        public int Tokens { get; set; }

        public int RestingTokens { get; set; }

        public int HealingTokens { get; set; }
    }
}
