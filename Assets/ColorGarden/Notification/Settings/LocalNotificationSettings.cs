/*
 * Serializable pairing of a notification type with its list of messages.
 */
using System.Collections.Generic;

namespace ColorGarden.Notification.Settings
{
	[System.Serializable]
	public class LocalNotificationSettings
	{
		public LocalNotificationType Type;
		public List<NotificationMessage> Messages;
	}
}
