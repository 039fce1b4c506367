/*
 * Settings that control when the app asks the player for a rating.
 */
namespace Alsanor.RoadToGlory.Model
{
    public class AppRatingConfig
    {
        public bool IsEnabled { get; set; }
        public int RequiredEngagementInDays { get; set; }
        public int RequiredSessionsPerDay { get; set; }
        /// <summary>
        /// A public field that starts at 3, while the other members are auto-properties that start
        /// at false or 0.
        /// </summary>
        public int RequiredDaysOfConsecutiveTeamDrills = 3;
        public int NextReminderInDays { get; set; }
        public bool ShouldResetAfterCrash { get; set; }
    }
}
