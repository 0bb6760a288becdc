/*
 * Contract for supplying the device's vendor identifier as a string.
 */
namespace ColorGarden.Communication.Authentication.Ios
{
    public interface IVendorIdProvider
    {
        string GetVendorIdentifier();
    }
}
