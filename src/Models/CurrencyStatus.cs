/*
 * Result of an affordability check, as returned by IEconomyModel.GetCurrencyStatus, naming which
 * currency falls short.
 */
namespace Alsanor.RoadToGlory.Models {
    public enum CurrencyStatus {
        Affordable,
        MissingCoins,
        MissingTokens,
        MisingBothCoinsAndTokens,
        MissingRestingTokens,
        MissingHealingTokens
    }
}
