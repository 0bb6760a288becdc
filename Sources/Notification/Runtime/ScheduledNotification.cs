/*
 * A message paired with the time it should fire. Only RepeatInterval, which stays null unless set,
 * can change after construction.
 */
using System;

namespace Infra.Notification
{
    public class ScheduledNotification
    {
        public ScheduledNotification(LocalNotificationMessage message, DateTime fireTime)
        {
            Message = message;
            FireTime = fireTime;
        }

        public LocalNotificationMessage Message { get; }

        public DateTime FireTime { get; }

        public TimeSpan? RepeatInterval { get; set; }
    }
}
