/*
 * A source of notifications that LocalNotificationsService gathers each time the app loses focus.
 */
using System.Collections.Generic;

namespace Infra.Notification
{
    public interface ILocalNotificationScheduler
    {
        List<ScheduledNotification> GetNotifications();
    }
}
