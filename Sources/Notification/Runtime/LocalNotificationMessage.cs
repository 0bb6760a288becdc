/*
 * Immutable title and body text of a notification, both set once in the constructor.
 */
namespace Infra.Notification
{
    public class LocalNotificationMessage
    {
        public LocalNotificationMessage(string title, string body)
        {
            Title = title;
            Body = body;
        }

        public string Title { get; }

        public string Body { get; }
    }
}
