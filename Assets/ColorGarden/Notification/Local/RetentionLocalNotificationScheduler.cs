/*
 * Schedules daily retention notifications at 18:30 local time, starting today, or tomorrow if
 * 18:30 has passed. Messages are taken in order from the position set by the whole days since
 * first launch.
 */
using System;
using System.Collections.Generic;

using ColorGarden.Initialization.Service.LaunchDate;
using ColorGarden.Notification.Settings;

using Infra.Notification;

namespace ColorGarden.Notification.Local
{
	public class RetentionLocalNotificationScheduler : LocalNotificationSchedulerBase
	{
		private readonly TimeSpan _timeForMessage = TimeSpan.FromHours(18.5);

		private readonly ILaunchDateService _launchDateService;

		protected override LocalNotificationType NotificationType => LocalNotificationType.Retention;

		public RetentionLocalNotificationScheduler(
			ILaunchDateService launchDateService,
			List<LocalNotificationSettings> notificationSettings) : base(notificationSettings)
		{
			_launchDateService = launchDateService;
		}

		public override List<ScheduledNotification> GetNotifications()
		{
			var notifications = new List<ScheduledNotification>();

			var daysCount = (int) (DateTime.Now - _launchDateService.FirstLaunchDate).TotalDays;
			Log.Trace($"Days after first launch: {daysCount}");

			var now = DateTime.Now;
			var whenToShowMessage = now.Date + _timeForMessage;

			if (now > whenToShowMessage)
			{
				whenToShowMessage = whenToShowMessage.AddDays(1);
			}

			// Example with 4 messages and daysCount 5: i runs from 5 to 8, giving indices 1, 2, 3
			// and 0. Index 0 is skipped without advancing the date, so three notifications land on
			// consecutive days. Index 0 is used only when daysCount is 0.
			for (var i = daysCount; i < daysCount + Messages.Count; i++)
			{
				var index = i % Messages.Count;

				if (index == 0 && i > 0)
				{
					continue;
				}

				var messageContent = Messages[index];
				Log.Trace($"Time to show message: {whenToShowMessage}, message text: {messageContent.Message}");

				var scheduledNotification = new ScheduledNotification(
					new LocalNotificationMessage(messageContent.Title, messageContent.Message),
					whenToShowMessage
				);
				if (index != 0)
				{
					// Repeating every Count − 1 days cycles indices 1 to Count − 1 daily, and
					// index 0 never repeats.
					scheduledNotification.RepeatInterval = TimeSpan.FromDays(Messages.Count - 1);
				}

				notifications.Add(scheduledNotification);
				whenToShowMessage = whenToShowMessage.AddDays(1);
			}

			return notifications;
		}
	}
}
