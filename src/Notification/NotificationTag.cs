/*
 * Tag strings for local notifications, one per notification category, all sharing the roadtoglory_
 * prefix.
 */
namespace Alsanor.RoadToGlory.Notification
{
    public static class NotificationTag
    {
        /// <summary>
        /// These values fit the tag parameter of
        /// ILocalNotificationService.ScheduleLocalNotificationIn.
        /// </summary>
        public const string MERCHANDISE = "roadtoglory_merch";
        public const string LEAGUE_MATCH = "roadtoglory_league_match";
        public const string CUP_MATCH = "roadtoglory_cup_match";
        public const string DRILL = "roadtoglory_drill";
        public const string TRANSFER = "roadtoglory_transfer";
        public const string PRACTICE = "roadtoglory_practice";
        public const string PLAYER_TRAINING = "roadtoglory_player_training";
        public const string INACTIVITY = "roadtoglory_inactivity";
    }
}
