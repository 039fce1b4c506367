/*
 * Shows the FTUE promotion contract view and then the newspaper view, one after the other. A
 * funnel step is tracked as each view closes. The command runs only if a promotion reward was
 * tracked earlier, and it clears that reward at the end.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI.Progression;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
    public class ShowFtuePromotionPopups : Command
    {
        [Inject]
        public ILeagueModel LeagueModel { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IFtuePromotionRewardTracker FtuePromotionRewardTracker { get; set; }

        public override void Execute()
        {
            if (!FtuePromotionRewardTracker.HasPreviouslyTrackedReward())
                return;

            // The command is retained across both views and released only after the second one
            // closes.
            Retain();
            ViewManager.OpenView(ViewType.ftue_promotion_contract, delegate(object obj)
            {
                TrackingService.TrackFunnel("502_Merging_SignedContract", null);

                ViewManager.OpenView(ViewType.ftue_promotion_newspaper, delegate(object obj1)
                {
                    TrackingService.TrackFunnel("503_Merging_ClosedNewspaper", null);
                    // The tracked reward is cleared only after the newspaper closes. If the flow
                    // stops before then, the check above still passes on the next run.
                    FtuePromotionRewardTracker.ClearTrackedReward();
                    Release();
                });
            });
        }
    }
}
