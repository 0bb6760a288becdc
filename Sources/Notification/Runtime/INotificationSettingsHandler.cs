/*
 * Tells LocalNotificationsService whether to schedule anything when focus is lost.
 */
namespace Infra.Notification
{
    public interface INotificationSettingsHandler
    {
        bool IsNotificationsEnabled { get; }
    }
}
