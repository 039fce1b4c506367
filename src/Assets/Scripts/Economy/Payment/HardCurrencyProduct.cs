using Alsanor.Services.InAppPurchase;

namespace Alsanor.RoadToGlory.Economy.Payment
{
    public class HardCurrencyProduct : IProduct
    {
        public string Id { get; set; }

        public int Position { get; set; }

        public int BaseGain { get; set; }

        public int InflatedGain { get; set; }

        public int Gain
        {
            get { return InflatedGain; }
        }

        public EconomyType GainType { get; set; } = EconomyType.tokens;

        public EconomyType CostType
        {
            get { return EconomyType.store; }
        }

        public float Cost
        {
            get { return InAppPurchaseProduct == null ? 0f : (float)InAppPurchaseProduct.priceAmount; }
        }

        public string LocalizationKey { get; set; }

        public string SpriteKey { get; set; }

        public Product InAppPurchaseProduct { get; set; }
    }
}
