/*
 * Schedules a notification for when the team drill is available again, only for users at league
 * level 2 or above. The wait comes from the training manager in whole seconds. Nothing is
 * scheduled when that value is zero or negative.
 */
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Notification
{
	public class TeamDrillNotificationScheduler : BaseNotificationScheduler
	{
		private const int StartSendingInLeague = 2;

        public TeamDrillNotificationScheduler()
		{
		}
		
		[Inject]
		public IUserController UserController { get; set; }
		
		[Inject]
		public ITrainingManager TrainingManager { get; set; }

		public override void Schedule()
		{
			if (UserController.LeagueLevel < StartSendingInLeague)
			{
				return;
			}

			// A value of 0 or below means no wait remains, so the method returns without
			// scheduling.
			var secondsUntilDrillIsAvailable = TrainingManager.SecondsUntilDrillIsAvailable();
			if (secondsUntilDrillIsAvailable <= 0) {
				return;
			}

			var drillCooldownNotificationHeader = LocalizationService.GetText("notification_local_transfer_drill");
			var drillCooldownNotificationMesssage = LocalizationService.GetText("notification_local_body_transfer_drill");
			Schedule(secondsUntilDrillIsAvailable, drillCooldownNotificationHeader, drillCooldownNotificationMesssage, "roadtoglory_drill");
		}
	}
}
