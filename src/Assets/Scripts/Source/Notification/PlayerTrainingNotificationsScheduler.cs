/*
 * Schedules one notification per player in training, timed for that player's nextCardTraining,
 * once the user is at league level 2 or higher. All notifications share one header. The first
 * player in the list gets a singular message with their last name, and later players get a plural
 * message with a running count.
 */
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Notification
{
	public class PlayerTrainingNotificationsScheduler : BaseNotificationScheduler
	{
        public PlayerTrainingNotificationsScheduler()
		{
		}
		
		[Inject]
		public IUserController UserController { get; set; }
		
		[Inject]
		public IUserTeam UserTeam { get; set; }

		/// <summary>
		/// This is the lowest UserController.LeagueLevel that gets these notifications; lower
		/// levels return early.
		/// </summary>
		private const int StartSendingInLeague = 2;

		public override void Schedule ()
		{
			if (UserController.LeagueLevel < StartSendingInLeague)
			{
				return;
			}

			var playerTrainingsInProgress = UserTeam.PlayersBeingTrained();
			var playerTrainingReadyHeader = LocalizationService.GetText("notification_local_player_training_ready");
			
			for (var i = 0; i < playerTrainingsInProgress.Count; i++)
			{
				var trainedPlayer = playerTrainingsInProgress[i];
				// Index 0 uses the singular text with the last name; index i above 0 passes i + 1,
				// so the second entry says 2 and the third says 3.
				var playerTrainingReadyMessage = i == 0
					? LocalizationService.GetText("notification_local_body_player_training_ready_singular", trainedPlayer.lastName)
					: LocalizationService.GetText("notification_local_body_player_training_ready_plural", i + 1);
				
				var timeSpan = trainedPlayer.nextCardTraining - TimeUtil.CurrentTime;
				Schedule((int)timeSpan.TotalSeconds, playerTrainingReadyHeader, playerTrainingReadyMessage, "roadtoglory_player_training");
			}
		}
	}
}
