/*
 * Persists a proxy on/off flag and an IP in local storage, and pushes the resulting HTTP proxy
 * address to the proxy info provider. Saved settings are applied during initialization and new
 * ones through EnableProxy. Both paths go through Apply, so the provider and the public properties
 * always reflect the same rule.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Infra.Communication;
using Infra.Core;

namespace ColorGarden.Initialization.Service
{
    public class ProxyService : IService, IProxyService
    {
        private const string EnabledKey = "ProxyEnabled";
        private const string IpKey = "ProxyIp";
        private const int ProxyPort = 8888;

        private readonly ILocalStorage _localStorage;
        private readonly ProxyInfoProvider _proxyInfoProvider;

        public bool Enabled { get; private set; }
        public string Ip { get; private set; }

        public ProxyService(ILocalStorage localStorage, ProxyInfoProvider proxyInfoProvider)
        {
            _localStorage = localStorage;
            _proxyInfoProvider = proxyInfoProvider;
        }

        public Task Initialize(CancellationToken stopToken)
        {
            Apply(_localStorage.GetData<bool>(EnabledKey), _localStorage.GetData<string>(IpKey));
            return Task.CompletedTask;
        }

        public void EnableProxy(bool enabled, string ip)
        {
            _localStorage.SetData(EnabledKey, enabled);
            _localStorage.SetData(IpKey, ip);
            Apply(enabled, ip);
        }

        private void Apply(bool enabled, string ip)
        {
            // A proxy counts as enabled only when the flag is on and an IP is present. For
            // example, enabled with an empty IP leaves Enabled false and clears the provider's
            // proxy.
            Enabled = enabled && !string.IsNullOrEmpty(ip);
            // The raw IP is kept even when the proxy ends up disabled.
            Ip = ip;
            _proxyInfoProvider.SetProxy(Enabled, Enabled ? new UriBuilder(Uri.UriSchemeHttp, ip, ProxyPort).Uri : null);
        }
    }
}
