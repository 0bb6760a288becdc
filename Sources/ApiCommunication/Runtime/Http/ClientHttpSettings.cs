/*
 * An immutable HTTP client timeout; Default is one shared instance set to 15 seconds.
 */
using System;

namespace ApiCommunication.Http
{
    public class ClientHttpSettings : IClientHttpSettings
    {
        public static readonly IClientHttpSettings Default = new ClientHttpSettings(TimeSpan.FromSeconds(15));

        public TimeSpan Timeout { get; }

        public ClientHttpSettings(TimeSpan timeout)
        {
            Timeout = timeout;
        }
    }
}
