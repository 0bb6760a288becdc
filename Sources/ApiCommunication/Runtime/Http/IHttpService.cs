/*
 * Sends a prepared HTTP request and returns its response message.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiCommunication.Http
{
    public interface IHttpService
    {
        Task<HttpResponseMessage> Send(HttpRequestMessage request);
    }
}
