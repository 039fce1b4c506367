/*
 * Cancels the local notifications held by the local notification manager.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Notification;

namespace Alsanor.RoadToGlory.Commands
{
    public class CancelLocalNotifications : Command
    {
        [Inject]
        public ILocalNotificationManager LocalNotificationManager { get; set; }

        public override void Execute()
        {
            LocalNotificationManager.CancelNotifications();
        }
    }
}
