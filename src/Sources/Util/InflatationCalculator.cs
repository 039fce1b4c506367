/*
 * Scales product costs, product gains and match rewards by a league's CoinScale. Costs are scaled
 * only for training_cards products, and gains only for coins products. Rewards scale only Coins
 * and a coin-typed bonus. Scaled values go through Math.Round, which rounds midpoints to even,
 * then are truncated to int.
 */
namespace Assets.Sources.Util
{
    using System;

    using Alsanor.RoadToGlory.Economy;
    using Alsanor.RoadToGlory.Economy.Payment;
    using Alsanor.RoadToGlory.Models;
    using Alsanor.RoadToGlory.Util;

    public class InflationCalculator : IInflationCalculator
    {
        [Inject]
        public ILeagueConfigsModel LeagueConfigsModel { get; set; }

        /// <summary>
        /// The cost stays a float for other gain types, but a scaled cost is rounded to a whole
        /// number. For example, a base cost of 40 at scale 1.5 gives 60.
        /// </summary>
        public float GetInflatedCostForProduct(SoftCurrencyProduct product)
        {
            if (product.GainType != EconomyType.training_cards)
                return product.BaseCost;

            var coinScale = LeagueConfigsModel.GetConfigForCurrentLeague().CoinScale;
            return (int)Math.Round(product.BaseCost * coinScale);
        }
        public int GetInflatedGainForProduct(SoftCurrencyProduct product)
        {
            return this.GetInflatedGain(product.GainType, product.BaseGain);
        }

        public int GetInflatedGainForProduct(HardCurrencyProduct product)
        {
            return this.GetInflatedGain(product.GainType, product.BaseGain);
        }

        public RewardsVO GetInflatedRewards(RewardsVO rewardsVo)
        {
            return GetInflatedRewards(rewardsVo, LeagueConfigsModel.GetConfigForCurrentLeague().CoinScale);
        }

        /// <summary>
        /// Uses the scale of the given league level instead of the current league.
        /// </summary>
        public RewardsVO GetInflatedRewards(RewardsVO rewardsVo, int leagueLevel)
        {
            return GetInflatedRewards(rewardsVo, LeagueConfigsModel.GetConfigForLevel(leagueLevel).CoinScale);
        }

        /// <summary>
        /// Returns a new RewardsVO and does not change the input. Cards and tokens are copied
        /// unchanged. With scale 1.25, 10 coins become 12.5, which rounds to 12.
        /// </summary>
        private static RewardsVO GetInflatedRewards(RewardsVO rewardsVo, float coinScale)
        {
            // test if a second reward was given
            var bonusReward = rewardsVo.BonusReward;
            if (bonusReward != null)
            {
                // A non-coin bonus keeps the same instance, so the result shares it with the
                // input.
                if (bonusReward.Type == EconomyType.coins)
                    bonusReward = new BonusReward { Type = bonusReward.Type, Amount = (int)Math.Round(bonusReward.Amount * coinScale) };
            }

            var newReward = new RewardsVO
            {
                Cards = rewardsVo.Cards,
                Coins = (int)Math.Round(rewardsVo.Coins * coinScale),
                HealingTokens = rewardsVo.HealingTokens,
                RestingTokens = rewardsVo.RestingTokens,
                Tokens = rewardsVo.Tokens,
                BonusReward = bonusReward
            };

            return newReward;
        }

        private int GetInflatedGain(EconomyType gainType, int baseGain)
        {
            if (gainType != EconomyType.coins)
                return baseGain;

            var coinScale = LeagueConfigsModel.GetConfigForCurrentLeague().CoinScale;
            return (int) Math.Round(baseGain * coinScale);
        }
    }
}
