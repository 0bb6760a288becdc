// Stand-in for the Unity Mobile Notifications package's AndroidNotificationCenter: keeps scheduled notifications in memory and logs them.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public static class AndroidNotificationCenter
    {
        private static readonly List<AndroidNotification> _scheduled = new List<AndroidNotification>();

        public static IReadOnlyList<AndroidNotification> ScheduledNotifications => _scheduled;

        /// <summary>
        /// Returns no id here; the package's SendNotification returns the notification's int
        /// identifier.
        /// </summary>
        public static void SendNotification(AndroidNotification notification, string channelId)
        {
            _scheduled.Add(notification);
            Console.WriteLine($"[AndroidNotificationCenter] {channelId}: '{notification.Title}' - '{notification.Text}' at {notification.FireTime:u}" +
                              (notification.RepeatInterval.HasValue ? $" every {notification.RepeatInterval.Value}" : string.Empty));
        }

        public static void CancelAllNotifications()
        {
            Console.WriteLine($"[AndroidNotificationCenter] cancel all ({_scheduled.Count})");
            _scheduled.Clear();
        }
    }
}
