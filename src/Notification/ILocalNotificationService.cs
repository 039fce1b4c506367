/*
 * Cancels all local notifications, or schedules one after a delay with a header, message and tag.
 */
namespace Alsanor.RoadToGlory.Notification {
    public interface ILocalNotificationService {
        void CancelAllLocalNotifications();

        void ScheduleLocalNotificationIn(int deltaT, string header, string message, string tag);
    }
}
