using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Persistance;

namespace Alsanor.RoadToGlory.Util
{
    public class FtuePromotionRewardTracker : IFtuePromotionRewardTracker
    {
        private const string StorageKey = "ftue_promotion_reward";

        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        [Inject]
        public IBaconStorage Storage { get; set; }

        private EconomyDelta _start;

        public EconomyDelta Reward
        {
            get
            {
                if (!HasPreviouslyTrackedReward())
                {
                    return new EconomyDelta();
                }
                var values = Storage.LoadText(StorageKey).Split(',');
                return new EconomyDelta
                {
                    Coins = int.Parse(values[0]),
                    Tokens = int.Parse(values[1]),
                    RestingTokens = int.Parse(values[2]),
                    HealingTokens = int.Parse(values[3])
                };
            }
        }

        public void StartTracking()
        {
            _start = Snapshot();
        }

        public void StopTracking()
        {
            if (_start == null)
            {
                return;
            }
            var end = Snapshot();
            Storage.SaveText(StorageKey, string.Join(",", end.Coins - _start.Coins, end.Tokens - _start.Tokens,
                end.RestingTokens - _start.RestingTokens, end.HealingTokens - _start.HealingTokens), true);
            _start = null;
        }

        public void ClearTrackedReward()
        {
            Storage.Delete(StorageKey);
        }

        public bool HasPreviouslyTrackedReward()
        {
            return Storage.Exists(StorageKey);
        }

        private EconomyDelta Snapshot()
        {
            return new EconomyDelta
            {
                Coins = EconomyModel.coins,
                Tokens = EconomyModel.token,
                RestingTokens = EconomyModel.restingTokens,
                HealingTokens = EconomyModel.healingTokens
            };
        }
    }
}
