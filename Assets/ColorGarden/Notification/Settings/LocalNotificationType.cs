/*
 * Kinds of local notification; CoinsHarvest is fixed at 0, so Retention and PacksFull follow as 1
 * and 2.
 */
namespace ColorGarden.Notification.Settings
{
    public enum LocalNotificationType
    {
        CoinsHarvest = 0,
        Retention,
        PacksFull
    }
}
