/*
 * An empty marker interface that LocalNotificationsService implements.
 */
namespace Infra.Notification
{
    public interface ILocalNotificationsService
    {
    }
}
