/*
 * Schedules countdown notifications for transfer-market players whose auction state is in_lobby.
 * Schedule walks BiddingTransferMarket.Players and skips players in any other state or with no
 * seconds left. For each remaining player, ScheduleNotificationsForTransferPlayer picks which
 * countdown marks still lie ahead: 120, 30 and 10 seconds before expiry, plus the expiry itself.
 * ScheduleNotificationForTransferPlayer then builds the localized text and schedules it under a
 * tag that contains the player ID.
 */
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Notification
{
	public class ActiveBiddingNotificationsScheduler : BaseNotificationScheduler
	{
		public ActiveBiddingNotificationsScheduler ()
		{
		}
		
		[Inject]
		public IBiddingTransferMarket BiddingTransferMarket {
			get;
			set;
		}
		
		#region implemented abstract members of BaseNotificationScheduler
		public override void Schedule ()
		{
			foreach( BiddingTransferMarketPlayer transferPlayer in BiddingTransferMarket.Players) {
				if( transferPlayer.State != AuctionState.in_lobby) {
					continue;
				}
				// The cast truncates toward zero, so 0.9 seconds left becomes 0 and the player is
				// skipped.
				int secondsUntilExpiry = (int) (transferPlayer.ExpiresAt.Subtract( TimeUtil.CurrentTime).TotalSeconds);
				if( secondsUntilExpiry > 0) {
					ScheduleNotificationsForTransferPlayer( transferPlayer, secondsUntilExpiry);
				}
			}
		}
		#endregion
		
		/// <summary>
		/// A mark is added only when strictly more seconds remain than the mark, and the expiry
		/// notice is always added; with 45 seconds left, notices fire at 15 s, 35 s and 45 s from
		/// now.
		/// </summary>
		private void ScheduleNotificationsForTransferPlayer( TransferMarketPlayer player, int secondsUntilExpiry) {
			
			if( secondsUntilExpiry > 120) {
				ScheduleNotificationForTransferPlayer( player, secondsUntilExpiry, 120);
			}
			
			if( secondsUntilExpiry > 30) {
				ScheduleNotificationForTransferPlayer( player, secondsUntilExpiry, 30);
			}
			
			if( secondsUntilExpiry > 10) {
				ScheduleNotificationForTransferPlayer( player, secondsUntilExpiry, 10);
			}
			
			ScheduleNotificationForTransferPlayer( player, secondsUntilExpiry, 0);
		}
		
		private void ScheduleNotificationForTransferPlayer( TransferMarketPlayer player, int expireTime, int seconds) {
			string lastName = player.PlayerData.lastName;
			string header, message;
			
			// A mark of 60 seconds or more uses the minutes text (120 / 60 = 2), a positive mark
			// below that uses the seconds text, and 0 uses the expiry text.
			if( seconds >= 60) {
				header = LocalizationService.GetText( "notification_local_transfer_minutes", seconds / 60, lastName);
				message = LocalizationService.GetText( "notification_local_body_transfer_minutes", seconds / 60, lastName);
			} else if( seconds > 0) {
				header = LocalizationService.GetText( "notification_local_transfer_seconds", seconds, lastName);
				message = LocalizationService.GetText( "notification_local_body_transfer_seconds", seconds, lastName);
			} else {
				header = LocalizationService.GetText( "notification_local_transfer_now", lastName);
				message = LocalizationService.GetText( "notification_local_body_transfer_now", lastName);
			}

			// The delay from now is the time to expiry minus the lead time.
			int timeout = expireTime - seconds;
			string tag = "roadtoglory_transfer_" + player.PlayerData.ID;
			Schedule(timeout, header, message, tag);
		}
	}
}
