/*
 * Schedules and cancels the app's local device notifications.
 */
namespace Alsanor.RoadToGlory.Notification {
    public interface ILocalNotificationManager {
        void ScheduleNotifications();
        void CancelNotifications();
    }
}
