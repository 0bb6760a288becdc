/*
 * Holds the current proxy setting; SetProxy updates the active flag and the address together, and
 * both stay unset until it is called.
 */
using System;

namespace Infra.Communication
{
    public class ProxyInfoProvider
    {
        public Uri ProxyUri { get; private set; }
        public bool IsProxyActive { get; private set; }

        public void SetProxy(bool active, Uri proxyUri)
        {
            IsProxyActive = active;
            ProxyUri = proxyUri;
        }
    }
}
