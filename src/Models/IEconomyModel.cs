/*
 * Balances of four currencies with a change event, affordability checks by amount and type,
 * crediting of rewards, and a combined status check for coins and tokens.
 */
using System;
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Models {
    public interface IEconomyModel
    {
        event Action OnBalanceChanged;
        int coins { get; set; }
        int token { get; set; }
        int restingTokens { get; set; }
        int healingTokens { get; set; }

        bool CanSpendAmountOfType(int amount, EconomyType type);

        bool CanSpendToken(int amount);
        bool CanSpendCash(int amount);
        void AddRewards(RewardsVO vo);

        /// <summary>
        /// Takes both requirements at once, so a single CurrencyStatus can report coins, tokens or
        /// both as missing.
        /// </summary>
        CurrencyStatus GetCurrencyStatus(int requiredCoins, int requiredTokens);
    }
}
