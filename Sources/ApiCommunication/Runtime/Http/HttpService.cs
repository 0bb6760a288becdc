/*
 * For each call, waits for the throttler's slot, then creates and configures a fresh client, sends
 * the request and buffers the reply before the client is disposed. Transport failures and timeouts
 * are rethrown as NoInternetException. Because that type derives from AppException,
 * ApiRequestManager logs these failures before they propagate.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Infra.Communication.Exceptions;

namespace ApiCommunication.Http
{
    public class HttpService : IHttpService
    {
        private readonly Func<HttpClient> _clientFactory;
        private readonly IHttpClientConfigurator _configurator;
        private readonly HttpThrottler _throttler;

        public HttpService(Func<HttpClient> clientFactory, IHttpClientConfigurator configurator, HttpThrottler throttler)
        {
            _clientFactory = clientFactory;
            _configurator = configurator;
            _throttler = throttler;
        }

        public async Task<HttpResponseMessage> Send(HttpRequestMessage request)
        {
            // The wait happens before the client exists, so throttling delay does not count
            // against the client timeout.
            await _throttler.WaitTurn();

            using var client = _clientFactory();
            _configurator.Configure(client);

            try
            {
                var response = await client.SendAsync(request);
                // Buffering lets the caller read the body after the using declaration disposes the
                // client.
                await response.Content.LoadIntoBufferAsync();
                return response;
            }
            catch (HttpRequestException exception)
            {
                throw new NoInternetException($"{request.RequestUri} is unreachable: {exception.Message}", exception);
            }
            catch (TaskCanceledException exception)
            {
                // HttpClient reports its own timeout as a TaskCanceledException, so a slow server
                // is reported the same way as a missing connection.
                throw new NoInternetException($"{request.RequestUri} timed out", exception);
            }
        }
    }
}
