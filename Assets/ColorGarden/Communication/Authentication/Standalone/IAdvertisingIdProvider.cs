/*
 * Two advertising-id contracts: one returns the id asynchronously, the other returns it directly.
 */
using System.Threading.Tasks;

namespace ColorGarden.Communication.Authentication.Standalone
{
    public interface IAdvertisingIdProvider
    {
        Task<string> GetAdvertisingId();
    }
    
    public interface IAdvertisingIdProviderService
    {
        string GetAdvertisingId();
    }
}
