/*
 * Schedules at most one local notification per call, for the moment energy packs are expected to
 * reach their cap. For subscribers, the cap and the per-period refill are multiplied by the VIP
 * multiplier, and the emoji inserted into texts is chosen at the same step. The message index and
 * the scheduled time are saved in local storage, with the time under today's short-date key. That
 * stored time blocks another notification once it has passed today.
 */
using System;
using System.Collections.Generic;

using ColorGarden.Notification.Settings;

using Game.Scripts.Data;
using Game.Scripts.Model;

using Infra.Core;
using Infra.Notification;

namespace ColorGarden.Notification.Local
{
	public class PacksLocalNotificationScheduler : LocalNotificationSchedulerBase
	{
		private const string UnicodeFiveEmoji = "\u0035\ufe0f\u20e3";
		private const string UnicodeTenEmoji = "\U0001f51f";
		private const string LastMessageIndexKey = "PacksNotification_LastMessageIndex";

		private readonly ILocalStorage _localStorage;
		private readonly IGameModel _gameModel;
		private readonly GameResourcesConfig _gameResourcesConfig;
		private readonly VipSubscriptionConfig _vipSubscriptionConfig;
		private readonly IGameManager _gameManager;
		/// <summary>
		/// Set only in GetMaxEnergyAmount when progression exists. GetNotifications returns before
		/// formatting when progression is null, so the code is set whenever it is used.
		/// </summary>
		private string _currentEmojiCode;

		protected override LocalNotificationType NotificationType => LocalNotificationType.PacksFull;

		public PacksLocalNotificationScheduler(
			ILocalStorage localStorage,
			IGameModel gameModel,
			GameResourcesConfig gameResourcesConfig,
			VipSubscriptionConfig vipSubscriptionConfig,
			List<LocalNotificationSettings> notificationSettings) : base(notificationSettings)
		{
			_localStorage = localStorage;
			_gameModel = gameModel;
			_gameResourcesConfig = gameResourcesConfig;
			_vipSubscriptionConfig = vipSubscriptionConfig;
		}

		public override List<ScheduledNotification> GetNotifications()
		{
			var notifications = new List<ScheduledNotification>();

			if (!CheckIsNotificationAvailableToday())
			{
				return notifications;
			}

			// Must run before the message is built, because it also picks _currentEmojiCode.
			var maxPackAmount = GetMaxEnergyAmount();

			var packsAmount = _gameModel.UserProgression?.GameWealth.BlockEnergy.Amount ?? 0;
			Log.Trace($"Energy amount: {packsAmount}");

			// No notification is scheduled when progression is missing or packs are already at or
			// above the cap.
			if (_gameModel?.UserProgression == null || packsAmount >= maxPackAmount)
			{
				return notifications;
			}

			var index = _localStorage.GetData<int>(LastMessageIndexKey);
			// The modulo on read keeps the index in range even if the stored value exceeds the
			// current message count.
			var messageContent = Messages[index % Messages.Count];

			var whenToShowMessage = GetNextPacksFullTime(maxPackAmount, packsAmount);
			Log.Trace($"time to show message: {whenToShowMessage}, message text: {messageContent.Message}");

			notifications.Add(new ScheduledNotification(
				new LocalNotificationMessage(GetMessageTitle(messageContent, maxPackAmount, _currentEmojiCode), GetMessageBody(messageContent, maxPackAmount, _currentEmojiCode)),
				whenToShowMessage
			));

			index++;
			_localStorage.SetData(LastMessageIndexKey, index % Messages.Count);

			_localStorage.SetData(DateTime.Now.Date.ToString("d"), whenToShowMessage);

			return notifications;
		}

		private int GetMaxEnergyAmount()
		{
			if (_gameModel?.UserProgression == null)
			{
				return _gameResourcesConfig.MaxEnergyAmount;
			}

			// For example, a cap of 5 with multiplier 2 gives 10 for subscribers.
			var maxAmount = _gameModel.UserProgression.IsSubscribed
				? _gameResourcesConfig.MaxEnergyAmount * _vipSubscriptionConfig.VipEnergyPerDurationMultiplier
				: _gameResourcesConfig.MaxEnergyAmount;
			_currentEmojiCode = _gameModel.UserProgression.IsSubscribed ? UnicodeTenEmoji : UnicodeFiveEmoji;

			Log.Trace($"Max Energy amount: {maxAmount}");

			return maxAmount;
		}

		private int GetPacksPerTimerPeriod()
		{
			if (!_gameModel.UserProgression.IsSubscribed)
			{
				return _gameResourcesConfig.EnergyRewardPerDuration;
			}

			return _gameResourcesConfig.EnergyRewardPerDuration * _vipSubscriptionConfig.VipEnergyPerDurationMultiplier;
		}

		private float CalculateAdditionalHoursForFullPacks(int maxPackAmount, int currentPackAmount)
		{
			var remainingPackAmount = maxPackAmount - currentPackAmount;
			var packsPerTimerPeriod = GetPacksPerTimerPeriod();

			// Example: cap 10, current 3 and 2 packs per period leave 7. Ceiling(3.5) gives 4, and
			// minus one leaves 3 periods, times EnergyTimerPeriod, added as hours from the last
			// energy update. When the remainder fits in one period the result is 0, so the time
			// equals the update date itself.
			var remainingPeriods = (int) Math.Ceiling((double) remainingPackAmount / packsPerTimerPeriod);
			remainingPeriods -= 1;

			Log.Trace($"Additional necessary hours: {remainingPeriods * _gameResourcesConfig.EnergyTimerPeriod}");
			return remainingPeriods * _gameResourcesConfig.EnergyTimerPeriod;
		}

		private DateTime GetNextPacksFullTime(int maxPackAmount, int currentPackAmount)
		{
			// Unreachable from GetNotifications, which already returns when progression is null.
			if (_gameModel?.UserProgression == null)
			{
				return DateTime.MinValue;
			}

			var lastRewardDateTime = _gameModel.UserProgression.GameWealth.BlockEnergy.UpdateDate;
			var hours = CalculateAdditionalHoursForFullPacks(maxPackAmount, currentPackAmount);

			return lastRewardDateTime.AddHours(hours);
		}

		private bool CheckIsNotificationAvailableToday()
		{
			var lastMessageDateTime = _localStorage.GetData<DateTime>(DateTime.Now.Date.ToString("d"));

			if (lastMessageDateTime != DateTime.MinValue && lastMessageDateTime < DateTime.Now &&
			    lastMessageDateTime.Day == DateTime.Now.Day)
			{
				Log.Trace($"lastMessageDate {lastMessageDateTime} < DateTime Now {DateTime.Now} and showed today");
				return false;
			}

			Log.Trace($"lastMessageDate {lastMessageDateTime}");

			return true;
		}

		private string GetMessageTitle(NotificationMessage message, int maxEnergyAmount, string emojiCode)
		{
			// {0} receives the cap and {1} the emoji, so "{0} packs {1}" with cap 10 becomes "10
			// packs" followed by the emoji. Text without either placeholder is returned as is.
			if (!message.Title.Contains("{0}") && !message.Title.Contains("{1}"))
			{
				return message.Title;
			}

			var title = string.Format(message.Title, maxEnergyAmount, emojiCode);
			Log.Trace("message title: " + title);

			return title;
		}
		
		private string GetMessageBody(NotificationMessage message, int maxEnergyAmount, string emojiCode)
		{
			// Same substitution as the title, applied to the message body.
			if (!message.Message.Contains("{0}") && !message.Message.Contains("{1}"))
			{
				return message.Message;
			}

			var body = string.Format(message.Message, maxEnergyAmount, emojiCode);
			Log.Trace("message body: " + body);

			return body;
		}
	}
}
