/*
 * Applies the configured timeout to an HttpClient; HttpService calls this on every freshly created
 * client, so the setting takes effect per request.
 */
using System.Net.Http;

namespace ApiCommunication.Http
{
    public class DefaultHttpClientConfigurator : IHttpClientConfigurator
    {
        private readonly IClientHttpSettings _settings;

        public DefaultHttpClientConfigurator(IClientHttpSettings settings)
        {
            _settings = settings;
        }

        public void Configure(HttpClient client)
        {
            client.Timeout = _settings.Timeout;
        }
    }
}
