/*
 * Base command that decides whether to dispatch ShowAppRatingSignal. Execute runs shared gates in
 * a fixed order and returns at the first one that fails: rating is disabled, the app is already
 * rated, too little time has passed since the last postponement, or there are too few consecutive
 * daily sessions. Only when every gate passes does it call the subclass hook
 * ShouldAppRatingBeShown, so subclass checks never run for users filtered out here.
 */
using Alsanor.RoadToGlory.AppRating;
using Alsanor.RoadToGlory.Model;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
    public abstract class CheckIfAppRatingShouldBeShown : strange.extensions.command.impl.Command
    {
        [Inject]
        public IUsageStatistics UsageStatistics { get; set; }

        [Inject]
        public AppRatingConfig AppRatingConfig { get; set; }

        [Inject]
        public ShowAppRatingSignal ShowAppRatingSignal { get; set; }

        [Inject]
        public IAppRatingInfo AppRatingInfo { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        public override void Execute()
        {
            if (!AppRatingConfig.IsEnabled)
            {
                return;
            }

            if (AppRatingInfo.HasAlreadyRatedApp())
            {
                return;
            }

            // Example: with NextReminderInDays 3 and a postponement 2.5 days ago, TotalDays is
            // 2.5, which is below 3, so the method returns and shows nothing.
            var timeSinceLastPostponed = TimeUtil.CurrentTime.Subtract(AppRatingInfo.PostponedDate);
            if (timeSinceLastPostponed.TotalDays < AppRatingConfig.NextReminderInDays)
            {
                return;
            }

            var hasEnoughConsecutiveSessions = UsageStatistics.HasConsecutiveSessionsPerDay(
                AppRatingConfig.RequiredEngagementInDays,
                AppRatingConfig.RequiredSessionsPerDay
            );
            if (!hasEnoughConsecutiveSessions)
            {
                return;
            }

            if (ShouldAppRatingBeShown())
            {
                ShowAppRatingSignal.Dispatch();
            }
        }

        public abstract bool ShouldAppRatingBeShown();
    }
}
