/*
 * Reports notifications as enabled while no GameManager exists, and otherwise returns the player's
 * saved notify-me flag.
 */
using Assets.Scripts;
using Infra.Notification;

namespace GameSettings
{
    public class GameSettingsHandler : INotificationSettingsHandler
    {
        public bool IsNotificationsEnabled => GameManager.instance == null || GameManager.instance.GetIsNotifyMe();
    }
}
