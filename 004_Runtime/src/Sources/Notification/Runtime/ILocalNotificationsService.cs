namespace Infra.Notification
{
    public interface ILocalNotificationsService
    {
        void ScheduleNotifications();
    }
}
