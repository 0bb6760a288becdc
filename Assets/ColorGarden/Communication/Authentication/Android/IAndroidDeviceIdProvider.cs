/*
 * Contract for supplying the device's Android identifier string.
 */
namespace ColorGarden.Communication.Authentication.Android
{
    public interface IAndroidDeviceIdProvider
    {
        string GetAndroidId();
    }
}
