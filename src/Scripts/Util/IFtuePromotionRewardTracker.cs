/*
 * Exposes a read-only EconomyDelta Reward, start, stop and clear calls, and a check for a
 * previously tracked reward.
 */
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Util
{
    public interface IFtuePromotionRewardTracker
    {
        EconomyDelta Reward { get; }
        void StartTracking();
        void StopTracking();
        void ClearTrackedReward();
        bool HasPreviouslyTrackedReward();
    }
}
