namespace Assets.Sources.Util
{
    using Alsanor.RoadToGlory.Economy.Payment;
    using Alsanor.RoadToGlory.Models;

    public interface IInflationCalculator
    {
        float GetInflatedCostForProduct(SoftCurrencyProduct product);

        int GetInflatedGainForProduct(SoftCurrencyProduct product);

        int GetInflatedGainForProduct(HardCurrencyProduct product);

        RewardsVO GetInflatedRewards(RewardsVO rewardsVo);

        RewardsVO GetInflatedRewards(RewardsVO rewardsVo, int leagueLevel);
    }
}
