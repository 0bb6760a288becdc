/*
 * Base for notification schedulers. At construction it finds the settings entry whose Type matches
 * the subclass's NotificationType and keeps that entry's messages.
 */
using System.Collections.Generic;
using System.Linq;

using ColorGarden.Notification.Settings;

using Infra.Notification;

using XLog;

namespace ColorGarden.Notification.Local
{
	public abstract class LocalNotificationSchedulerBase : ILocalNotificationScheduler
	{
		protected readonly Logger Log;

		private readonly List<NotificationMessage> _messages;

		protected abstract LocalNotificationType NotificationType { get; }

		public abstract List<ScheduledNotification> GetNotifications();

		protected List<NotificationMessage> Messages => _messages;

		protected LocalNotificationSchedulerBase(List<LocalNotificationSettings> notificationSettings)
		{
			Log = LogManager.Default.GetLogger(GetType().Name);
			// First throws InvalidOperationException if no entry matches. NotificationType is read
			// inside this constructor, so overrides must not depend on subclass fields.
			_messages = notificationSettings
				.First(s => s.Type == NotificationType)
				.Messages;
		}
	}
}
