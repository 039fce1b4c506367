// Stand-in for the native plug-in's local notifications (VoxelBusters NPBinding): keeps what is scheduled and cancelled.
using System;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins
{
    [Flags]
    public enum NotificationType
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4
    }

    public enum eNotificationRepeatInterval
    {
        NONE
    }

    public class CrossPlatformNotification
    {
        public class AndroidSpecificProperties
        {
            public string ContentTitle;
            public string TickerText;
            public string LargeIcon;
            public string Tag;
        }

        public string AlertBody;
        public DateTime FireDate;
        public eNotificationRepeatInterval RepeatInterval;
        public AndroidSpecificProperties AndroidProperties;
    }

    public class NotificationService
    {
        public NotificationType RegisteredTypes { get; private set; }
        public readonly List<CrossPlatformNotification> Scheduled = new List<CrossPlatformNotification>();
        public readonly List<CrossPlatformNotification> Cancelled = new List<CrossPlatformNotification>();
        public int ClearCount { get; private set; }

        public void RegisterNotificationTypes(NotificationType types)
        {
            RegisteredTypes = types;
        }

        public string ScheduleLocalNotification(CrossPlatformNotification notification)
        {
            Scheduled.Add(notification);
            Console.WriteLine("[Notification] " + notification.FireDate.ToString("u") + " " + notification.AndroidProperties?.ContentTitle + ": " + notification.AlertBody);
            return Scheduled.Count.ToString();
        }

        public void CancelAllLocalNotification()
        {
            Console.WriteLine("[Notification] cancelled " + Scheduled.Count);
            Cancelled.AddRange(Scheduled);
            Scheduled.Clear();
        }

        public void ClearNotifications()
        {
            ClearCount++;
        }
    }
}

public static class NPBinding
{
    public static readonly NotificationService NotificationService = new NotificationService();
}
