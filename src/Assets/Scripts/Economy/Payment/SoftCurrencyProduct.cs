/*
 * Describes a product bought with in-game currency. Cost and Gain expose the inflated values,
 * while the base values are stored but not read by this class.
 */
namespace Alsanor.RoadToGlory.Economy.Payment
{
    public class SoftCurrencyProduct : IProduct
    {
        public float BaseCost { get; set; }
        public float InflatedCost { get; set; }
        public float Cost { get { return InflatedCost; } }

        public int BaseGain { get; set; }
        public int InflatedGain { get; set; }
        public int Gain { get { return InflatedGain; } }

        public EconomyType CostType { get; set; }
        public EconomyType GainType { get; set; }
        public string LocalizationKey { get; set; }
        public string SpriteKey { get; set; }
        public string Id { get; set; }
    }
}
