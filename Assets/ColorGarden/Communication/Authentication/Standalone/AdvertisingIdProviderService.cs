/*
 * Fetches the advertising id once during service initialization, so later callers can read it
 * synchronously. GetAdvertisingId returns null until Initialize has finished, and it stays null if
 * the provider yields none.
 */
using System.Threading;
using System.Threading.Tasks;
using Infra.Core;

namespace ColorGarden.Communication.Authentication.Standalone
{
    public class AdvertisingIdProviderService : IService, IAdvertisingIdProviderService
    {
        private readonly IAdvertisingIdProvider _provider;
        private string _advertisingId;

        public AdvertisingIdProviderService(IAdvertisingIdProvider provider)
        {
            _provider = provider;
        }

        public async Task Initialize(CancellationToken stopToken)
        {
            _advertisingId = await _provider.GetAdvertisingId();
        }

        public string GetAdvertisingId()
        {
            return _advertisingId;
        }
    }
}
