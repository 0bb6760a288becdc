/*
 * Serializable title and body text for one local notification.
 */
namespace ColorGarden.Notification.Settings
{
	[System.Serializable]
	public class NotificationMessage
	{
		public string Title;
		public string Message;
	}
}
