/*
 * Sends one RPC call over HTTP and turns the reply into a typed result. Send resolves the URI and
 * builds the request, putting parameters either in headers or in a merged JSON body for POST. It
 * passes the request to the HTTP service, logs the request and then the response or failure, and
 * deserializes a success body through the formatter. A non-success status becomes an
 * ApiResponseException, and unparsable JSON becomes an AppException.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using ApiCommunication.Http;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using Core;
using Core.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using HttpMethod = Core.Http.HttpMethod;

namespace ApiCommunication.API.Infra
{
    public class ApiRequestManager
    {
        private readonly IApiUriResolver _uriResolver;
        private readonly IHttpService _httpService;
        private readonly IDtoFormatter _formatter;
        private readonly IApiLogger _logger;

        public ApiRequestManager(IApiUriResolver uriResolver, IHttpService httpService, IDtoFormatter formatter,
            IApiLogger logger)
        {
            _uriResolver = uriResolver;
            _httpService = httpService;
            _formatter = formatter;
            _logger = logger;
        }

        /// <summary>
        /// bodyProvider is called only for POST; serializer must produce JSON object text whenever
        /// Body-placed parameters have to be merged into it.
        /// </summary>
        public async Task<T> Send<T>(RpcAddress rpc, Func<object> bodyProvider, Func<object, string> serializer,
            string contentType)
        {
            var uri = _uriResolver.Resolve(rpc);
            using var request = new HttpRequestMessage(
                rpc.HttpMethod == HttpMethod.Get ? System.Net.Http.HttpMethod.Get : System.Net.Http.HttpMethod.Post, uri);
            string body = null;

            // Header-placed parameters are added for both GET and POST, while Body-placed
            // parameters are merged only into a POST body.
            if (rpc.RequestPlacement == RequestPlacement.Header)
            {
                foreach (var parameter in rpc.Parameters)
                {
                    request.Headers.TryAddWithoutValidation(parameter.Key, parameter.Value);
                }
            }

            if (rpc.HttpMethod == HttpMethod.Post)
            {
                body = BuildBody(rpc, bodyProvider, serializer);
                request.Content = new StringContent(body, Encoding.UTF8, contentType);
            }

            // body stays null for GET, so the log shows no payload.
            _logger.LogRequest(request.Method.Method, uri, body);

            HttpResponseMessage response;
            try
            {
                response = await _httpService.Send(request);
            }
            catch (AppException exception)
            {
                // Only app exceptions, such as the wrapped network failures from the HTTP service,
                // are logged here before being rethrown unchanged.
                _logger.LogFailure(uri, exception);
                throw;
            }

            // The response is disposed when Send returns or throws, after its buffered content has
            // been read.
            using var receivedResponse = response;
            var text = await response.Content.ReadAsStringAsync();
            _logger.LogResponse(uri, (int)response.StatusCode, text);

            // A parse error inside CreateResponseException is also a JsonException, so it lands in
            // the same catch and becomes an "Unreadable response" AppException.
            try
            {
                if (!response.IsSuccessStatusCode)
                {
                    throw CreateResponseException(rpc, (int)response.StatusCode, text);
                }

                return _formatter.Deserialize<T>(text);
            }
            catch (JsonException exception)
            {
                throw new AppException($"Unreadable response from {uri}", exception);
            }
        }

        /// <summary>
        /// For example, serialized body {"a":1} with parameter b="2" becomes {"a":1,"b":"2"}; a
        /// parameter whose key already exists replaces that key, and parameter values are always
        /// JSON strings.
        /// </summary>
        private static string BuildBody(RpcAddress rpc, Func<object> bodyProvider, Func<object, string> serializer)
        {
            var body = serializer(bodyProvider());

            // With Header placement or no parameters, the serializer's text is sent untouched and
            // does not need to be a JSON object.
            if (rpc.RequestPlacement != RequestPlacement.Body || rpc.Parameters.Count == 0)
            {
                return body;
            }

            var json = JObject.Parse(body);

            foreach (var parameter in rpc.Parameters)
            {
                json[parameter.Key] = parameter.Value;
            }

            return json.ToString(Formatting.None);
        }

        /// <summary>
        /// Without the expect flag, the body is ignored and the error code is the HTTP status. With
        /// the flag, the body must be JSON: status 400 with {"errorCode":17,"message":"busy"} gives
        /// code 17 and "M failed: busy", and a missing errorCode falls back to 400.
        /// </summary>
        private static ApiResponseException CreateResponseException(RpcAddress rpc, int statusCode, string text)
        {
            if (!rpc.ExpectNonSuccessStatusCode)
            {
                return new ApiResponseException(statusCode, $"{rpc.MethodName} answered {statusCode}");
            }

            var error = JObject.Parse(text);
            return new ApiResponseException((int?)error["errorCode"] ?? statusCode, $"{rpc.MethodName} failed: {error["message"]}");
        }
    }
}
