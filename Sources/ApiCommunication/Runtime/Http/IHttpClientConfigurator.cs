/*
 * Adjusts a newly created HttpClient before a request is sent.
 */
using System.Net.Http;

namespace ApiCommunication.Http
{
    public interface IHttpClientConfigurator
    {
        void Configure(HttpClient client);
    }
}
