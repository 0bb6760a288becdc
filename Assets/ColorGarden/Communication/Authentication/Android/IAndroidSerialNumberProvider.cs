/*
 * Contract for supplying the device's serial number as a string.
 */
namespace ColorGarden.Communication.Authentication.Android
{
    public interface IAndroidSerialNumberProvider
    {
        string GetSerialNumber();
    }
}
