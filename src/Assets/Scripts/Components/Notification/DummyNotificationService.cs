/*
 * Implements the notification service with empty methods, so scheduling and cancelling have no
 * effect.
 */
using System;

namespace Alsanor.RoadToGlory.Notification
{
    public class DummyNotificationService : ILocalNotificationService
    {
        public void CancelAllLocalNotifications()
        {
        }

        public void ScheduleLocalNotificationIn(int deltaT, string header, string message, String tag)
        {
        }
    }
}
