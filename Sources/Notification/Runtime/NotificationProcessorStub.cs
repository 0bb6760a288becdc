/*
 * Implements INotificationProcessor by only logging each scheduled title with its fire time, and
 * each cancel request; nothing reaches the user.
 */
using XLog;

namespace Infra.Notification
{
    public class NotificationProcessorStub : INotificationProcessor
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(NotificationProcessorStub));

        public void Schedule(ScheduledNotification notification)
        {
            Log.Info($"Schedule '{notification.Message.Title}' at {notification.FireTime}");
        }

        public void CancelAll()
        {
            Log.Info("Cancel all notifications");
        }
    }
}
