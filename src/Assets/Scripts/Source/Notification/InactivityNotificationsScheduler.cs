/*
 * Schedules reminders that fire if the player stays away, with one set for first-time users and
 * another for everyone else. Schedule branches on UserController.IsFTUE. First-time users get two
 * tutorial reminders. Others get three spaced reminders, plus a transfer-market nudge while
 * storage reports no won bidding. Texts come from the localization service, some filled with the
 * user name, and delays are in seconds from now.
 */
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Localization;

namespace Alsanor.RoadToGlory.Notification
{
	public class InactivityNotificationsScheduler : BaseNotificationScheduler
	{
        public InactivityNotificationsScheduler()
		{
		}
		
		[Inject]
		public IUserController UserController { get; set; }
		
		[Inject]
		public IBaconStorage BaconStorage { get; set; }

		public override void Schedule () {
            if( UserController.IsFTUE()) {
                ScheduleFtueInactivityNotifications ();
            }
            else {
			    ScheduleRegularInactivityNotifications ();
                ScheduleNotificationIfUserHasNeverBidOnAPlayer();
            }
		}

        /// <summary>
        /// The same text is sent twice, at 30 minutes (1800 s) and at 24 hours (86400 s).
        /// </summary>
        private void ScheduleFtueInactivityNotifications() {
            var header = LocalizationService.GetText ("notification_local_left_game_tutorial", UserController.userName);
            var message = LocalizationService.GetText ("notification_local_body_left_game_tutorial", UserController.userName);
            Schedule( 60*30, header, message, "roadtoglory_inactivity");
            Schedule( 24*60*60, header, message, "roadtoglory_inactivity");
        }

        /// <summary>
        /// Reminders go out at 3, 7 and 14 days, which is 259200, 604800 and 1209600 seconds, all
        /// under the inactivity tag.
        /// </summary>
        void ScheduleRegularInactivityNotifications ()
        {
            var header = LocalizationService.GetText ("notification_local_left_game", UserController.userName);
            var message = LocalizationService.GetText ("notification_local_body_left_game", UserController.userName);
            Schedule (60 * 60 * 24 * 3, header, message, "roadtoglory_inactivity");
            Schedule (60 * 60 * 24 * 7, header, message, "roadtoglory_inactivity");
            Schedule (60 * 60 * 24 * 14, header, message, "roadtoglory_inactivity");
        }

        /// <summary>
        /// This returns early once BaconStorage reports any won bidding; otherwise it adds a
        /// 30-minute reminder under the transfer tag, not the inactivity tag.
        /// </summary>
        void ScheduleNotificationIfUserHasNeverBidOnAPlayer ()
        {
            if( BaconStorage.HasUserWonAnyBidding) {
                return;
            }
            var header = LocalizationService.GetText ("notification_local_left_game_no_auction");
            var message = LocalizationService.GetText ("notification_local_body_left_game_no_auction");
            Schedule (60 * 30, header, message, "roadtoglory_transfer");
        }
    }
}
