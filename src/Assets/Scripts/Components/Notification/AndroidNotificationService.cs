/*
 * Schedules and cancels local notifications through the VoxelBusters native plugin's
 * NotificationService. PostConstruct registers alert, badge and sound types once after injection.
 * Each scheduled notification is a one-shot with an Android title, ticker, icon and tag.
 */
using System;

namespace Alsanor.RoadToGlory.Notification
{
    public class AndroidNotificationService : ILocalNotificationService
    {
        /// <summary>
        /// Icon file name given to the plugin as every notification's large icon.
        /// </summary>
        const string LargeIcon = "app_icon.png";
        
        [PostConstruct]
        public void PostConstruct()
        {
            NPBinding.NotificationService.RegisterNotificationTypes((VoxelBusters.NativePlugins.NotificationType.Alert |
                                  VoxelBusters.NativePlugins.NotificationType.Badge |
                                  VoxelBusters.NativePlugins.NotificationType.Sound));
        }
        
        public void CancelAllLocalNotifications()
        {
            // Pending notifications are cancelled first, then those already shown are cleared.
            NPBinding.NotificationService.CancelAllLocalNotification();
            NPBinding.NotificationService.ClearNotifications();
        }

        public void ScheduleLocalNotificationIn(int deltaT, string header, string message, String tag)
        {
            // Fire time is local wall-clock time plus deltaT seconds: 3600 passed at 10:00 fires
            // at 11:00.
            var time = DateTime.Now.AddSeconds(deltaT);
            var notification = CreateNotification(time, header, message, tag);
            NPBinding.NotificationService.ScheduleLocalNotification(notification);
        }

        static VoxelBusters.NativePlugins.CrossPlatformNotification CreateNotification(DateTime time, string header, string message, string tag)
        {
            // The header becomes the Android content title, and the message serves as both ticker
            // and alert body; the tag passes through unchanged.
            var androidSpecificProperties = new VoxelBusters.NativePlugins.CrossPlatformNotification.AndroidSpecificProperties()
            {
                ContentTitle  = header,
                TickerText = message,
                LargeIcon = LargeIcon,
                Tag = tag
            };
            
            var notification = new VoxelBusters.NativePlugins.CrossPlatformNotification()
            {
                AlertBody = message,
                FireDate = time,
                RepeatInterval = VoxelBusters.NativePlugins.eNotificationRepeatInterval.NONE,
                AndroidProperties = androidSpecificProperties
            };

            return notification;
        }
    }
}
