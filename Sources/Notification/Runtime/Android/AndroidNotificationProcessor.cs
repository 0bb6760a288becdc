/*
 * Converts each ScheduledNotification into an AndroidNotification from the Unity Mobile
 * Notifications package, carrying over title, body, fire time and repeat interval, and sends every
 * one to the same fixed channel. CancelAll passes straight to the package's cancel-all call.
 */
using Unity.Notifications.Android;

namespace Infra.Notification.Android
{
    public class AndroidNotificationProcessor : INotificationProcessor
    {
        private const string ChannelId = "default";

        public void Schedule(ScheduledNotification notification)
        {
            var androidNotification = new AndroidNotification(
                notification.Message.Title, notification.Message.Body, notification.FireTime)
            {
                RepeatInterval = notification.RepeatInterval
            };
            AndroidNotificationCenter.SendNotification(androidNotification, ChannelId);
        }

        public void CancelAll()
        {
            AndroidNotificationCenter.CancelAllNotifications();
        }
    }
}
