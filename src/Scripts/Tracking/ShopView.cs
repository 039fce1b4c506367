namespace Alsanor.RoadToGlory.Tracking
{
    // The shop-source value that means "opened without a missing currency".
    public static class ShopView
    {
        public const InsufficientFundsType None = InsufficientFundsType.none;
    }
}
