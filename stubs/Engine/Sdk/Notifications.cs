// Stand-in for the Unity Mobile Notifications package (Unity.Notifications.Android): keeps scheduled notifications in memory and logs them.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public class AndroidNotification
    {
        public AndroidNotification(string title, string text, DateTime fireTime)
        {
            Title = title;
            Text = text;
            FireTime = fireTime;
        }

        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
        public TimeSpan? RepeatInterval { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        private static readonly List<AndroidNotification> Scheduled = new List<AndroidNotification>();
        private static int _lastId;

        public static IReadOnlyList<AndroidNotification> ScheduledNotifications => Scheduled;

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            Scheduled.Add(notification);
            Console.WriteLine($"[AndroidNotificationCenter] {channelId}: '{notification.Title}' - '{notification.Text}' at {notification.FireTime:u}" +
                              (notification.RepeatInterval.HasValue ? $" every {notification.RepeatInterval.Value}" : string.Empty));
            return ++_lastId;
        }

        public static void CancelAllNotifications()
        {
            Console.WriteLine($"[AndroidNotificationCenter] cancel all ({Scheduled.Count})");
            Scheduled.Clear();
        }
    }
}
