/*
 * The platform side of notifications, implemented by the Android processor and by a logging-only
 * processor.
 */
namespace Infra.Notification
{
    public interface INotificationProcessor
    {
        void Schedule(ScheduledNotification notification);

        void CancelAll();
    }
}
