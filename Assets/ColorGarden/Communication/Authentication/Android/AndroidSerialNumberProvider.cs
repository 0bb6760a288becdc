/*
 * Reports a serial number for registration, but always returns the fixed text "unknown" and never
 * queries the device.
 */
namespace ColorGarden.Communication.Authentication.Android
{
    public class AndroidSerialNumberProvider : IAndroidSerialNumberProvider
    {
        private const string UnknownSerial = "unknown";

        public string GetSerialNumber()
        {
            return UnknownSerial;
        }
    }
}
