/*
 * Hands local notification scheduling to the injected manager and finishes as soon as that single
 * call returns.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Notification;

namespace Alsanor.RoadToGlory.Commands {
	public class ScheduleLocalNotifications : Command {
		[Inject]
		public ILocalNotificationManager LocalNotificationManager { get; set; }

		public override void Execute() {
			LocalNotificationManager.ScheduleNotifications ();
		}
	}
}
