/*
 * Holds the player's coin and token balances and answers whether given amounts can be spent. Each
 * balance setter raises OnBalanceChanged only when the value actually changes, so assigning the
 * same value raises nothing.
 */
using System;
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Models {
    /// <summary>
    /// Values are flag-style: MisingBothCoinsAndTokens is MissingCoins | MissingTokens, which
    /// equals 3.
    /// </summary>
    public enum CurrencyStatus {
        Affordable = 0,
        MissingCoins = 1,
        MissingTokens = 2,
        MisingBothCoinsAndTokens = MissingCoins | MissingTokens,
        MissingGolds = 4
    }

    public class EconomyModel : IEconomyModel {
        private int _coins;
        private int _token;
        private int _restingTokens;
        private int _healingTokens;

        public event Action OnBalanceChanged;

        public int coins {
            get {
                return _coins;
            }
            set {
                if (value != _coins) {
                    _coins = value;
                    DispatchBalanceChanged();
                }
            }
        }

        public int token {
            get {
                return _token;
            }
            set {
                if (value != _token) {
                    _token = value;
                    DispatchBalanceChanged();
                }
            }
        }

        public int restingTokens {
            get {
                return _restingTokens;
            }
            set {
                if (value != _restingTokens) {
                    _restingTokens = value;
                    DispatchBalanceChanged();
                }
            }
        }

        public int healingTokens {
            get {
                return _healingTokens;
            }
            set {
                if (value != _healingTokens) {
                    _healingTokens = value;
                    DispatchBalanceChanged();
                }
            }
        }

        /// <summary>
        /// Later checks override earlier ones. Being short of coins alone gives MissingCoins,
        /// tokens alone gives MissingTokens, and both gives the combined value 3. For example, with
        /// 10 coins and 2 tokens, asking for 20 coins and 5 tokens yields MisingBothCoinsAndTokens,
        /// while asking for 5 coins and 5 tokens yields MissingTokens.
        /// </summary>
        public CurrencyStatus GetCurrencyStatus(int requiredCoins, int requiredTokens) {
            CurrencyStatus status = CurrencyStatus.Affordable;
            if (requiredCoins > coins) {
                status = CurrencyStatus.MissingCoins;
            }
            if (requiredTokens > token) {
                status = CurrencyStatus.MissingTokens;
            }
            if (requiredTokens > token && requiredCoins > coins) {
                status = CurrencyStatus.MisingBothCoinsAndTokens;
            }
            return status;
        }

        /// <summary>
        /// Gold is never spendable here, None always is, and any other type is refused.
        /// </summary>
        public bool CanSpendAmountOfType(int amount, EconomyType type) {
            switch (type)
            {
                case EconomyType.Coins:         return CanSpendCash(amount);
                case EconomyType.Tokens:        return CanSpendToken(amount);
                case EconomyType.RestingTokens: return CanSpendRestingTokens(amount);
                case EconomyType.HealingTokens: return CanSpendHealingTokens(amount);
                case EconomyType.Gold:          return false;
                case EconomyType.None:          return true;
                default:                        return false;
            }
        }

        public bool CanSpendToken (int amount) {
            // This is the same as amount <= balance: with 5 tokens, spending 5 leaves 0 and
            // passes, while spending 6 leaves -1 and fails. The other balances use the same test.
            return _token - amount > -1;
        }

        private bool CanSpendRestingTokens (int amount) {
            return _restingTokens - amount > -1;
        }

        private bool CanSpendHealingTokens (int amount) {
            return _healingTokens - amount > -1;
        }

        public bool CanSpendCash (int amount) {
            return _coins - amount > -1;
        }

        /// <summary>
        /// Each addition goes through its setter, so a reward with both coins and tokens raises
        /// OnBalanceChanged twice, and a zero part raises nothing.
        /// </summary>
        public void AddRewards (RewardsVO vo) {
            coins += vo.Coins;
            token += vo.Tokens;
        }
        
        private void DispatchBalanceChanged () {
            if (OnBalanceChanged != null) {
                OnBalanceChanged();
            }
        }
    }
}
