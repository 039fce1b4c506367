/*
 * Collects the game's notification schedulers and runs them together. After injection,
 * PostConstruct resolves eight schedulers from the injection binder in a fixed order.
 * ScheduleNotifications asks each to schedule itself in that order. CancelNotifications removes
 * every pending notification at once through the notification service rather than per scheduler.
 */
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace Alsanor.RoadToGlory.Notification
{
    public class LocalNotificationManager : ILocalNotificationManager
    {
        readonly List<BaseNotificationScheduler> _notifications = new List<BaseNotificationScheduler>();

        [Inject]
        public strange.extensions.injector.api.IInjectionBinder InjectionBinder { get; set; }

        [Inject]
        public ILocalNotificationService LocalNotificationService { get; set; }

        /// <summary>
        /// The list stays empty until this runs, so ScheduleNotifications called before injection
        /// completes schedules nothing.
        /// </summary>
        [PostConstruct]
        public void PostConstruct()
        {
            _notifications.Add(InjectionBinder.GetInstance<TeamDrillNotificationScheduler>());
            _notifications.Add(InjectionBinder.GetInstance<InactivityNotificationsScheduler>());
            _notifications.Add(InjectionBinder.GetInstance<MerchandiseNotificationScheduler>());
            _notifications.Add(InjectionBinder.GetInstance<LeagueMatchNotificationsScheduler>());
            _notifications.Add(InjectionBinder.GetInstance<CupMatchNotificationsScheduler>());
            _notifications.Add(InjectionBinder.GetInstance<PlayerTrainingNotificationsScheduler>());
            _notifications.Add(InjectionBinder.GetInstance<ActiveBiddingNotificationsScheduler>());
            _notifications.Add(InjectionBinder.GetInstance<PracticeMatchNotificationScheduler>());
        }

        public void ScheduleNotifications()
        {
            foreach (var notification in _notifications)
            {
                notification.Schedule();
            }
        }

        public void CancelNotifications()
        {
            LocalNotificationService.CancelAllLocalNotifications();
        }
    }
}
