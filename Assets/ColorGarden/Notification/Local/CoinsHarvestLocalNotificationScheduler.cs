/*
 * Schedules at most one local notification per call, five hours ahead, cycling through the
 * configured CoinsHarvest messages. Both the next message index and the scheduled time are saved
 * in local storage. The time is stored under today's short-date string, and the daily check reads
 * it back to block another notification once that time has passed today. A title containing {0}
 * gets an estimated offline coin amount.
 */
using System;
using System.Collections.Generic;

using ColorGarden.Notification.Settings;

using Game.Scripts.Data;
using Game.Scripts.Game;

using Infra.Core;
using Infra.Notification;

namespace ColorGarden.Notification.Local
{
	public class CoinsHarvestLocalNotificationScheduler : LocalNotificationSchedulerBase
	{
		private const int OfflineCoinsHarvestPushHours = 5;
		private const string LastMessageIndexKey = "CoinsHarvestNotification_LastMessageIndex";

		private readonly TimeSpan _harvestPushPeriod = TimeSpan.FromHours(OfflineCoinsHarvestPushHours);

		private readonly ILocalStorage _localStorage;
		private readonly GameResourcesConfig _gameResourcesConfig;
		private readonly EconomyController _economyController;

		protected override LocalNotificationType NotificationType => LocalNotificationType.CoinsHarvest;

		public CoinsHarvestLocalNotificationScheduler(
			ILocalStorage localStorage,
			GameResourcesConfig gameResourcesConfig,
			EconomyController economyController,
			List<LocalNotificationSettings> notificationSettings) : base(notificationSettings)
		{
			_localStorage = localStorage;
			_gameResourcesConfig = gameResourcesConfig;
			_economyController = economyController;
		}

		public override List<ScheduledNotification> GetNotifications()
		{
			var notifications = new List<ScheduledNotification>();

			if (!CheckIsNotificationAvailableToday())
			{
				return notifications;
			}

			var index = _localStorage.GetData<int>(LastMessageIndexKey);
			var messageContent = Messages[index];

			var whenToShowMessage = DateTime.Now + _harvestPushPeriod;
			Log.Trace($"time to show message: {whenToShowMessage}, message text: {messageContent.Message}");

			notifications.Add(new ScheduledNotification(
				new LocalNotificationMessage(GetMessageTitle(messageContent), messageContent.Message),
				whenToShowMessage
			));

			index++;
			// Stores the next index wrapped by the message count, so with three messages an index
			// of 2 becomes 3 and is saved as 0.
			_localStorage.SetData(LastMessageIndexKey, index % Messages.Count);

			_localStorage.SetData(DateTime.Now.Date.ToString("d"), whenToShowMessage);

			return notifications;
		}

		private string GetMessageTitle(NotificationMessage message)
		{
			if (!message.Title.Contains("{0}"))
			{
				return message.Title;
			}

			// Multiplies the per-period reward by the five push hours and the offline multiplier,
			// then truncates. For example, 12.5 × 5 × 2 gives 125.
			var offlineCoinsAmount = _economyController.CalculateRewardCoinsPerPeriod()
			                        * OfflineCoinsHarvestPushHours
			                        * _gameResourcesConfig.OfflinePaidCoinsMultiplier;

			var title = string.Format(message.Title, (int) offlineCoinsAmount);
			Log.Trace("message title: " + title);

			return title;
		}

		private bool CheckIsNotificationAvailableToday()
		{
			var lastMessageDateTime = _localStorage.GetData<DateTime>(DateTime.Now.Date.ToString("d"));

			// Blocks only when a stored time exists, has already passed, and falls on the same day
			// of month. A time stored at 10:00 for 15:00 still allows scheduling at 12:00, but
			// blocks it at 16:00.
			if (lastMessageDateTime != DateTime.MinValue && lastMessageDateTime < DateTime.Now &&
			    lastMessageDateTime.Day == DateTime.Now.Day)
			{
				Log.Trace($"lastMessageDate {lastMessageDateTime} < DateTime Now {DateTime.Now} and showed today");
				return false;
			}

			Log.Trace($"lastMessageDate {lastMessageDateTime}");

			return true;
		}
	}
}
